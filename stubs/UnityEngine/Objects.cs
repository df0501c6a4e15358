// Stand-in for the Unity engine (not Unity): objects, components and messages, with no physics,
// rendering or sound output. A host program builds the objects and drives them by SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // The live objects of the active scene, which a host's frame loop walks.
        internal static readonly List<GameObject> scene = new List<GameObject>();

        /// <summary>
        /// Destroy here removes a GameObject at once and does nothing for a component; Unity
        /// destroys either, after the current frame's Update.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject) scene.Remove(gameObject);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return scene.SelectMany(g => g.components.Cast<Object>().Prepend(g)).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the method, private or public, on each MonoBehaviour of this object that has it.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null) continue;
                var args = method.GetParameters().Length == 0 ? null : new[] { value };
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component
    {
        private Vector3 localPosition;
        private Transform parentTransform;

        // World position: a child keeps its offset from its parent, so it moves with it.
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : Offset(parentTransform.position, localPosition, 1);
            set => localPosition = parentTransform == null ? value : Offset(value, parentTransform.position, -1);
        }

        // Setting the parent keeps the world position, as in Unity.
        public Transform parent
        {
            get => parentTransform;
            set { var world = position; parentTransform = value; position = world; }
        }

        public void Translate(float x, float y, float z) => position = Offset(position, new Vector3(x, y, z), 1);

        private static Vector3 Offset(Vector3 a, Vector3 b, float sign) => new Vector3(a.x + sign * b.x, a.y + sign * b.y, a.z + sign * b.z);
    }
}
