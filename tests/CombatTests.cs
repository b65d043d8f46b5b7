/*
 * Unit tests for the combat classes: ValueModifier arithmetic, AttackAsset's exposed fields,
 * AttackDamage's reset, target and buff handling, HurtBox owner and closest-point lookup, and
 * AttackReference's timeline lookup. Private serialized fields are filled through Set and the
 * non-public Awake is run through Awake, so tests build objects, fill fields, and call Awake
 * before asserting. Small local types supply attackers, an owner and a buff.
 */
using System;
using System.Reflection;
using Undying;
using Undying.GameCharacter;
using Undying.GameCharacter.Buff;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using Xunit;

public class CombatTests
{
    /// <summary>
    /// A MonoBehaviour so AddComponent can attach it, and an IHurtBoxOwner so the hurt box's Awake
    /// resolves it as Owner.
    /// </summary>
    private class Enemy : MonoBehaviour, IHurtBoxOwner
    {
    }

    /// <summary>
    /// A plain attacker that is not a component; as an ICody it makes SetAttackDamage set
    /// DownToDead.
    /// </summary>
    private class Cody : ICody
    {
        public AttackerType GetAttackerType => AttackerType.Cody;
    }

    /// <summary>
    /// An attacker that is not an ICody, used to show that DownToDead stays false.
    /// </summary>
    private class Other : IAttacker
    {
        public AttackerType GetAttackerType => AttackerType.None;
    }

    private class Buff : ICharacterBuff
    {
    }

    /// <summary>
    /// Fills a private serialized field, as the engine's loader does.
    /// </summary>
    private static void Set(object target, string field, object value)
    {
        // GetField returns null when no non-public instance field has that name, and SetValue on
        // that null then throws a NullReferenceException.
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }

    private static void Awake(object target)
    {
        // Reflection is needed because Awake is non-public; it must run after the fields it reads
        // are filled.
        target.GetType().GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, null);
    }

    [Fact]
    public void WrapValueAppliesEachType()
    {
        // With a base of 10 and a value of 2: Override gives 2, Add gives 10 + 2 = 12, and
        // Multiply gives 10 × 2 = 20.
        Assert.Equal(2f, new ValueModifier { type = ValueConfigType.Override, value = 2f }.WrapValue(10f));
        Assert.Equal(12f, new ValueModifier { type = ValueConfigType.Add, value = 2f }.WrapValue(10f));
        Assert.Equal(20f, new ValueModifier { type = ValueConfigType.Multiply, value = 2f }.WrapValue(10f));
        // An undefined type and a default modifier both leave the base of 10 unchanged.
        Assert.Equal(10f, new ValueModifier { type = (ValueConfigType)7, value = 2f }.WrapValue(10f));
        Assert.Equal(10f, new ValueModifier().WrapValue(10f));
    }

    [Fact]
    public void AttackAssetExposesSerializedFields()
    {
        var asset = ScriptableObject.CreateInstance<AttackAsset>();
        var damage = new ValueModifier();
        var push = new ValueModifier();
        var pause = new ValueModifier();
        Set(asset, "damageModifier", damage);
        Set(asset, "pushPowerModifier", push);
        Set(asset, "hitPauseTimeModifier", pause);
        Set(asset, "isComboFinalAttack", true);
        Set(asset, "isAttackDown", true);

        // Same, not Equal: the getters return the very instances stored in the fields.
        Assert.Same(damage, asset.DamageModifier);
        Assert.Same(push, asset.PushPowerModifier);
        Assert.Same(pause, asset.HitPauseTimeModifier);
        Assert.True(asset.IsComboFinalAttack);
        Assert.True(asset.IsAttackDown);
    }

    [Fact]
    public void SetAttackDamageResetsPerHitFlagsAndKeepsBuffsAndTargets()
    {
        var cody = new Cody();
        var record = new AttackDamage(cody, new Vector3(), 1f);
        // The constructor leaves DownToDead false even with an ICody attacker; only
        // SetAttackDamage sets it.
        Assert.False(record.DownToDead);
        var target = new GameObject().transform;
        record.AddTarget(target);
        record.WithBuff(new Buff());
        record.Set_IsCritical(true);
        record.Set_StealthStun(1f);
        record.Set_PauseTime(0.2f);
        record.Set_IsCatch(true);
        record.Set_CauseWeakPoint(true);

        var attacker = new Other();
        // Resets every flag set above; targets and buffs added earlier are kept.
        record.SetAttackDamage(attacker, new Vector3(1f, 2f, 3f), 5f, 4f);

        Assert.Same(attacker, record.Attacker);
        Assert.Equal(3f, record.FromPosition.z);
        Assert.Equal(5f, record.DamageValue);
        Assert.Equal(4f, record.PushBackForce);
        Assert.False(record.IsCritical || record.IsCatch() || record.CauseWeakPoint);
        Assert.Equal(0f, record.StealthStun);
        Assert.Equal(0f, record.SlowMotionTime);
        Assert.False(record.DownToDead);
        Assert.True(record.ContainsTarget(target));
        Assert.Single(record.Buffs);

        // The same call with an ICody attacker turns DownToDead on.
        record.SetAttackDamage(cody, new Vector3(), 5f, 4f);
        Assert.True(record.DownToDead);
    }

    [Fact]
    public void AttackDamageKeepsTargetsBuffsAndSubInfo()
    {
        var record = new AttackDamage(null, new Vector3(), 1f);
        Assert.Equal(AttackerType.None, record.GetAttackerType);
        Assert.Equal(AttackerType.Cody, record.SetAttacker(new Cody()).GetAttackerType);

        var target = new GameObject().transform;
        record.AddTarget(target);
        // Adding the same target twice is allowed, and one ClearTargets call still removes it.
        record.AddTarget(target);
        Assert.True(record.ContainsTarget(target));
        record.ClearTargets();
        Assert.False(record.ContainsTarget(target));

        var buff = new Buff();
        record.WithBuff(buff);
        // Buffs keep duplicates, so the same buff appears twice.
        record.WithBuff(buff);
        var buffs = record.Buffs;
        Assert.Equal(new ICharacterBuff[] { buff, buff }, buffs);
        // Writing into the returned array leaves the record's own buffs unchanged.
        buffs[0] = null;
        Assert.Same(buff, record.Buffs[0]);
        record.ClearBuffs();
        Assert.Empty(record.Buffs);

        record.SetSubInfo(AttackEffectType.None, new Vector3(1f, 0f, 0f), new Vector3(), target);
        Assert.Same(target, record.AttachedTarget);
        // Calling SetSubInfo without a target clears AttachedTarget and overwrites HitPosition.
        record.SetSubInfo(AttackEffectType.None, new Vector3(2f, 0f, 0f), new Vector3());
        Assert.Null(record.AttachedTarget);
        Assert.Equal(2f, record.HitPosition.x);
    }

    [Fact]
    public void HurtBoxFindsOwnerAndClosestPoint()
    {
        var enemy = new GameObject().AddComponent<Enemy>();
        var box = new GameObject();
        box.transform.position = new Vector3(5f, 0f, 0f);
        box.AddComponent<Collider>().size = new Vector3(2f, 2f, 2f);
        var hurtBox = box.AddComponent<HurtBox>();
        Set(hurtBox, "owner", enemy.gameObject);
        Awake(hurtBox);

        Assert.Same(enemy, hurtBox.Owner);
        Assert.Equal(5f, hurtBox.Position.x);
        // The box is centred at x 5 with size 2, spanning 4 to 6, so from the origin the closest x
        // is 4.
        Assert.Equal(4f, hurtBox.ClosestPoint(new Vector3()).x);

        var bare = new GameObject().AddComponent<HurtBox>();
        Set(bare, "owner", new GameObject());
        // The owner object has no IHurtBoxOwner and there is no collider, so Owner is null and
        // ClosestPoint throws.
        Awake(bare);
        Assert.Null(bare.Owner);
        Assert.Throws<NullReferenceException>(() => bare.ClosestPoint(new Vector3()));
    }

    [Fact]
    public void AttackReferenceFindsOnlyATimeline()
    {
        var holder = new GameObject();
        var reference = holder.AddComponent<AttackReference>();
        reference.director = holder.AddComponent<PlayableDirector>();
        var timeline = ScriptableObject.CreateInstance<TimelineAsset>();
        reference.director.playableAsset = timeline;
        Assert.Same(timeline, reference.TimelineAsset);

        // A plain PlayableAsset is not a TimelineAsset, so the lookup yields null.
        reference.director.playableAsset = ScriptableObject.CreateInstance<PlayableAsset>();
        Assert.Null(reference.TimelineAsset);
    }
}
