/*
 * Builds an attack asset, a hurt box owned by an enemy, and an attacker, then lands one
 * AttackDamage record on that hurt box twice through Hit and prints what the record holds. Private
 * fields are filled by reflection before the hurt box's Awake is invoked. The record's target set
 * is what makes the second Hit return false.
 */
using System;
using System.Reflection;
using Undying.GameCharacter;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Undying.Example
{
    /// <summary>
    /// Plays the engine's part, and that of the game code that calls the combat classes: builds the
    /// assets and objects, sends Awake, and lands one hit twice on the same hurt box.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// A component, so it has a transform to serve as the hit origin, and an ICody, so the
        /// record's attacker reports Cody.
        /// </summary>
        private class Cody : MonoBehaviour, ICody
        {
            public AttackerType GetAttackerType => AttackerType.Cody;
        }

        /// <summary>
        /// Implements IHurtBoxOwner so the hurt box's Awake can resolve it as Owner; the tests show
        /// that an owner object without one yields null.
        /// </summary>
        private class Enemy : MonoBehaviour, IHurtBoxOwner
        {
        }

        private static void Main()
        {
            var attack = ScriptableObject.CreateInstance<AttackAsset>();
            // The names must match the asset's private fields exactly, or Set throws. With the
            // base values in Hit this gives 10 × 1.5 = 15 damage, 5 + 2 = 7 push, and a pause
            // overridden to 0.1.
            Set(attack, "damageModifier", new ValueModifier { type = ValueConfigType.Multiply, value = 1.5f });
            Set(attack, "pushPowerModifier", new ValueModifier { type = ValueConfigType.Add, value = 2f });
            Set(attack, "hitPauseTimeModifier", new ValueModifier { type = ValueConfigType.Override, value = 0.1f });
            Set(attack, "isComboFinalAttack", true);
            var combo = ScriptableObject.CreateInstance<ComboAsset>();
            Set(combo, "attacks", new[] { attack });

            var holder = new GameObject();
            var reference = holder.AddComponent<AttackReference>();
            reference.attackAsset = attack;
            reference.director = holder.AddComponent<PlayableDirector>();
            reference.director.playableAsset = ScriptableObject.CreateInstance<TimelineAsset>();
            Console.WriteLine($"timeline found: {reference.TimelineAsset != null}");

            var enemy = new GameObject().AddComponent<Enemy>();
            var box = new GameObject();
            box.transform.position = new Vector3(3f, 1f, 0f);
            // The tests show ClosestPoint throwing when there is no collider. This box spans x 2.5
            // to 3.5, y 0 to 2 and z −0.5 to 0.5.
            box.AddComponent<Collider>().size = new Vector3(1f, 2f, 1f);
            var hurtBox = box.AddComponent<HurtBox>();
            Set(hurtBox, "owner", enemy.gameObject);
            // Runs after owner is set, since Awake resolves Owner from it.
            hurtBox.GetType().GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(hurtBox, null);

            var cody = new GameObject().AddComponent<Cody>();
            // Shared by both hits, so the target added by the first is still present for the
            // second.
            var damage = new AttackDamage(cody, cody.transform.position, 0f);
            Hit(reference.attackAsset, cody, damage, hurtBox);
            Console.WriteLine($"second hit skipped: {!Hit(reference.attackAsset, cody, damage, hurtBox)}");
        }

        /// <summary>
        /// Lands the attack on the hurt box unless this damage has hit it already.
        /// </summary>
        private static bool Hit(AttackAsset attack, Cody cody, AttackDamage damage, HurtBox hurtBox)
        {
            if (damage.ContainsTarget(hurtBox.transform))
            {
                return false;
            }
            // Marking the target first means any later call with this record is refused.
            damage.AddTarget(hurtBox.transform);

            var from = cody.transform.position;
            damage.SetAttackDamage(cody, from, attack.DamageModifier.WrapValue(10f), attack.PushPowerModifier.WrapValue(5f));
            // Comes after SetAttackDamage, which the tests show clearing per-hit values set
            // earlier.
            damage.Set_PauseTime(attack.HitPauseTimeModifier.WrapValue(0.05f));
            var point = hurtBox.ClosestPoint(from);
            // Not normalised: from the origin the clamped point is (2.5, 0, 0), so dir is that
            // same vector.
            var dir = new Vector3(point.x - from.x, point.y - from.y, point.z - from.z);
            damage.SetSubInfo(AttackEffectType.None, point, dir);
            var info = new DamageInfo();
            // A combo-final attack gets hurt level 2, and any other attack gets 1.
            info.SetDamageInfo(damage.HitDir, behind: false, hurtLevel: attack.IsComboFinalAttack ? 2 : 1);

            Console.WriteLine($"damage: {damage.DamageValue}, push force: {damage.PushBackForce}, pause time: {damage.SlowMotionTime}");
            Console.WriteLine($"hit point: ({point.x}, {point.y}, {point.z}), down to dead: {damage.DownToDead}");
            Console.WriteLine($"attacker type: {damage.GetAttackerType}, owner found: {hurtBox.Owner is Enemy}, hurt level: {info.HurtLevel}");
            return true;
        }

        private static void Set(object target, string field, object value)
        {
            // GetField finds only non-public instance fields and returns null otherwise, and then
            // the SetValue call throws a NullReferenceException.
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }
    }
}
