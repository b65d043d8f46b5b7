// A plain stand-in for the Unity engine, which is not on these machines. It holds only the engine
// members that the project's code, its tests and its example call; it is not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenu : Attribute
    {
        public string menuName;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class ScriptableObject
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    public class GameObject
    {
        private readonly List<Component> _components = new List<Component>();

        public Transform transform { get; }

        public GameObject()
        {
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            _components.Add(component);
            return component;
        }

        /// <summary>
        /// The first component of type T, which may be an interface; null when there is none.
        /// </summary>
        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
    }

    public class MonoBehaviour : Component
    {
    }

    /// <summary>
    /// One plain shape: an axis-aligned box of the given size centred on the transform's position.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 size;

        public Vector3 ClosestPoint(Vector3 position)
        {
            var c = transform.position;
            return new Vector3(
                Math.Clamp(position.x, c.x - size.x / 2, c.x + size.x / 2),
                Math.Clamp(position.y, c.y - size.y / 2, c.y + size.y / 2),
                Math.Clamp(position.z, c.z - size.z / 2, c.z + size.z / 2));
        }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAs : Attribute
    {
        public FormerlySerializedAs(string oldName)
        {
        }
    }
}

namespace UnityEngine.Playables
{
    public class PlayableAsset : ScriptableObject
    {
    }

    public class PlayableDirector : Component
    {
        public PlayableAsset playableAsset;
    }
}

namespace UnityEngine.Timeline
{
    public class TimelineAsset : Playables.PlayableAsset
    {
    }
}
