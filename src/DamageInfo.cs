/*
 * Mutable holder for a hit's direction, whether it came from behind, and its hurt level;
 * SetDamageInfo overwrites all three together.
 */
using UnityEngine;

namespace Undying
{
    public class DamageInfo
    {
        public Vector3 HitDir;
        public bool Behind;
        public int HurtLevel;

        public void SetDamageInfo(Vector3 hitDir, bool behind, int hurtLevel)
        {
            HitDir = hitDir;
            Behind = behind;
            HurtLevel = hurtLevel;
        }
    }
}
