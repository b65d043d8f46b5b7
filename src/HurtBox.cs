/*
 * Marks a collider as a hit area and links it to the component on another object that owns it.
 */
using UnityEngine;

namespace Undying
{
    public class HurtBox : MonoBehaviour, IHurtBox
    {
        public IHurtBoxOwner Owner { get; private set; }
        public Vector3 Position => transform.position;

        [SerializeField]
        private GameObject owner;

        private Collider _collider;

        public Vector3 ClosestPoint(Vector3 pos)
        {
            return _collider.ClosestPoint(pos);
        }

        /// <summary>
        /// Resolves the owner and the collider once; the owner field must be set in the inspector,
        /// and ClosestPoint depends on this having run.
        /// </summary>
        private void Awake()
        {
            Owner = owner.GetComponent<IHurtBoxOwner>();
            _collider = GetComponent<Collider>();
        }
    }
}
