/*
 * Holds one attack's editor settings as a ScriptableObject asset made from the
 * Undying/Config/Combo/Attack menu: a timeline, value modifiers for damage, push power and
 * hit-pause time, and two flags. Callers read the modifiers and flags only through read-only
 * properties.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.Timeline;

namespace Undying
{
    [CreateAssetMenu(menuName = "Undying/Config/Combo/Attack")]
    public class AttackAsset : ScriptableObject
    {
        public ValueModifier DamageModifier => damageModifier;
        public ValueModifier PushPowerModifier => pushPowerModifier;
        public ValueModifier HitPauseTimeModifier => hitPauseTimeModifier;
        public bool IsComboFinalAttack => isComboFinalAttack;
        public bool IsAttackDown => isAttackDown;

        ///////////////////// editor config attr /////////////////////
        [SerializeField]
        private string comment;
        
        [SerializeField]
        private TimelineAsset timelineAsset;

        [SerializeField]
        private ValueModifier damageModifier;
        [SerializeField]
        private ValueModifier pushPowerModifier;
        [SerializeField]
        private ValueModifier hitPauseTimeModifier;

        /// <summary>
        /// FormerlySerializedAs lets assets saved under the old field name onlyAttackDown load
        /// their value into isAttackDown.
        /// </summary>
        [FormerlySerializedAs("onlyAttackDown")]
        [SerializeField]
        private bool isAttackDown;
        [SerializeField]
        private bool isComboFinalAttack;
    }
}
