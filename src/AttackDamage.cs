/*
 * Carries the data of one hit from attacker to target: damage, push-back force, positions, effect
 * type, per-hit flags, buffs and the set of transforms already hit. Callers fill it through the
 * constructor, fluent setters that return this, and Set_ methods. SetAttackDamage resets the core
 * values and the per-hit flags so that one object can be reused across hits. The hit-target set
 * lets callers skip a transform that this attack has already struck.
 */
using System.Collections.Generic;
using Undying.GameCharacter;
using Undying.GameCharacter.Buff;
using UnityEngine;

namespace Undying
{
    public class AttackDamage : IAttackDamage
    {
        public IAttacker Attacker { get; private set; }
        public IAttackTarget AttackTarget { get; private set; }
        
        public float DamageValue { get; private set; }
        public float PushBackForce { get; private set; }
        
        public Vector3 FromPosition { get; private set; }
        public Vector3 HitPosition { get;  private set; }
        public AttackEffectType AtkEffectType { get; private set; }
        
        public Vector3 HitDir { get; private set; }
        public bool IsCritical { get; private set; }
        public float StealthStun { get; private set; }
        public float SlowMotionTime { get; private set; } // 慢动作时间
        public bool CanTriggerElbowStrike { get; set; }
        public bool Slice { get; set; }
        public bool CatchFlag { get; private set; }
        
        // 造成弱点
        public bool CauseWeakPoint { get; private set; }
        public bool DownToDead { get; private set; } = false; // 是否倒地死亡
        public bool NotKillButPutDown { get; private set; }
        
        // 强制受击等级
        public bool ForceHurtLevel { get; set; } = false;
        public int ForceHurtLevelValue { get; set; } = 0;

        /// <summary>
        /// Both default to true and are reset only by callers.
        /// </summary>
        public bool DistanceLimit { get; set; } = true;
        public bool AddHatred { get; set; } = true;
        /// <summary>
        /// A HashSet, so adding the same transform twice keeps one entry; only ClearTargets empties
        /// it.
        /// </summary>
        private readonly HashSet<Transform> _hitTargets = new HashSet<Transform>();
        public Transform AttachedTarget { get; private set; }

        public IDamageSource DamageSource { get; set; }
        private readonly List<ICharacterBuff> _buffs = new List<ICharacterBuff>();
        /// <summary>
        /// ToArray builds a new array on each read, so changing the result leaves _buffs untouched.
        /// </summary>
        public ICharacterBuff[] Buffs => _buffs.ToArray();

        /// <summary>
        /// Sets only three values; PushBackForce starts at 0, the flags at false, and DistanceLimit
        /// and AddHatred at true.
        /// </summary>
        public AttackDamage(IAttacker attacker, Vector3 fromPos, float damage)
        {
            Attacker = attacker;
            FromPosition = fromPos;
            DamageValue = damage;
        }

        /// <summary>
        /// Overwrites the core values and then clears the per-hit flags; target, buffs, hit
        /// targets, sub info, force-hurt values and NotKillButPutDown keep their previous state.
        /// </summary>
        public void SetAttackDamage(IAttacker attacker, Vector3 fromPos, float damage, float pushBackForce)
        {
            Attacker = attacker;
            FromPosition = fromPos;
            DamageValue = damage;
            PushBackForce = pushBackForce;

            // Other attackers leave DownToDead as it was, and nothing in this class sets it back
            // to false, so a reused object keeps true once set.
            if (Attacker is ICody)
            {
                DownToDead = true;
            }

            ClearPerHitFlags();
        }

        /// <summary>
        /// Returning this allows chains such as new AttackDamage(a, p,
        /// 10).SetAttackTarget(t).SetPushBackForce(2).
        /// </summary>
        public AttackDamage SetAttacker(IAttacker attacker)
        {
            Attacker = attacker;
            return this;
        }
        
        public AttackDamage SetAttackTarget(IAttackTarget target)
        {
            AttackTarget = target;
            return this;
        }

        public AttackDamage SetAttackFromPosition(Vector3 position)
        {
            FromPosition = position;
            return this;
        }

        public AttackDamage SetDamage(float damage)
        {
            DamageValue = damage;
            return this;
        }

        public AttackDamage SetPushBackForce(float force)
        {
            PushBackForce = force;
            return this;
        }
        
        public AttackDamage SetNotKillButPutDown(bool value)
        {
            NotKillButPutDown = value;
            return this;
        }

        public void ClearBuffs()
        {
            _buffs.Clear();
        }

        public void WithBuff(ICharacterBuff buff)
        {
            _buffs.Add(buff);
        }
        
        public void Set_IsCritical(bool critical)
        {
            IsCritical = critical;
        }

        public void Set_StealthStun(float stunSec)
        {
            StealthStun = stunSec;
        }

        public void Set_PauseTime(float pauseTime)
        {
            SlowMotionTime = pauseTime;
        }

        public void Set_IsCatch(bool isCatch)
        {
            CatchFlag = isCatch;
        }
        
        public void Set_CauseWeakPoint(bool weakPoint)
        {
            CauseWeakPoint = weakPoint;
        }
        
        /// <summary>
        /// Resets five flags; CanTriggerElbowStrike and Slice are not among them.
        /// </summary>
        private void ClearPerHitFlags()
        {
            IsCritical = false;
            StealthStun = 0f;
            SlowMotionTime = 0f;
            CatchFlag = false;
            CauseWeakPoint = false;
        }

        public bool ContainsTarget(Transform target)
        {
            return _hitTargets.Contains(target);
        }

        public void AddTarget(Transform target)
        {
            _hitTargets.Add(target);
        }

        public void ClearTargets()
        {
            _hitTargets.Clear();
        }

        public bool IsCatch()
        {
            return CatchFlag;
        }

        /// <summary>
        /// attachTarget defaults to null, so leaving it out clears AttachedTarget.
        /// </summary>
        public void SetSubInfo(AttackEffectType attackEffectType, Vector3 pos, Vector3 dir, Transform attachTarget = null)
        {
            AtkEffectType = attackEffectType;
            HitPosition = pos;
            HitDir = dir;
            AttachedTarget = attachTarget;
        }

        /// <summary>
        /// A null Attacker gives AttackerType.None instead of throwing.
        /// </summary>
        public AttackerType GetAttackerType => Attacker?.GetAttackerType ?? AttackerType.None;
    }
}
