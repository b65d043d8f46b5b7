/*
 * Declares the attacker and effect kinds and mostly empty marker interfaces; only IAttacker has a
 * member.
 */
namespace Undying
{
    public enum AttackerType
    {
        /// <summary>
        /// The tests expect a record with a null attacker to report None.
        /// </summary>
        None,
        Cody
    }

    public enum AttackEffectType
    {
        None
    }

    public interface IAttacker
    {
        AttackerType GetAttackerType { get; }
    }

    public interface IAttackDamage
    {
    }

    public interface IAttackTarget
    {
    }

    public interface IDamageSource
    {
    }

    public interface IHurtBox
    {
    }

    public interface IHurtBoxOwner
    {
    }
}

namespace Undying.GameCharacter
{
    public interface ICody : IAttacker
    {
    }
}

namespace Undying.GameCharacter.Buff
{
    public interface ICharacterBuff
    {
    }
}
