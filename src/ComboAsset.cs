/*
 * Stores a combo as a ScriptableObject asset made up of an id, an editor comment and an array of
 * AttackAsset entries.
 */
using UnityEngine;

namespace Undying
{
    [CreateAssetMenu(menuName = "Undying/Config/Combo Asset")]
    public class ComboAsset : ScriptableObject
    {
        [SerializeField]
        private string id;

        [SerializeField]
        private string comment;
        
        [SerializeField]
        private AttackAsset[] attacks;
    }
}
