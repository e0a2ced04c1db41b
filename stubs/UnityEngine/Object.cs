// Stands in for the Unity engine's scene objects: Object, Component, Behaviour, MonoBehaviour and
// GameObject, with only the members that the project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything in a scene. A destroyed object compares equal to null, as in the engine.
    /// </summary>
    public class Object
    {
        public string name;

        private bool destroyed;

        /// <summary>
        /// The object leaves the scene: it compares equal to null and gets no more frames.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
        }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (a is null && b.destroyed) || (b is null && a.destroyed);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name;
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string ToString() => gameObject.name + " (" + GetType().Name + ")";
    }

    /// <summary>
    /// A component that can be switched off; the engine runs only enabled ones.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// Base of the game's scripts; the engine calls their Start and Update.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// A named object of the scene: a Transform and the components added to it.
    /// </summary>
    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            attach(transform);
        }

        /// <summary>
        /// Adds a component and, as the engine's serializer does, fills its null public fields.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            attach(component);
            fill(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.OfType<T>().ToArray();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        private void attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        /// <summary>
        /// A null public field of type UnityEvent, List or array gets an empty one, and one of a
        /// [Serializable] class a new instance, filled the same way; dictionaries stay null.
        /// </summary>
        private static void fill(object target)
        {
            foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type type = field.FieldType;
                if (field.GetValue(target) != null || !type.IsClass || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
                    continue;

                if (type.IsArray)
                    field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    field.SetValue(target, Activator.CreateInstance(type));
                else if (type.IsDefined(typeof(SerializableAttribute), false) && !type.Namespace.StartsWith("System"))
                {
                    object value = Activator.CreateInstance(type);
                    fill(value);
                    field.SetValue(target, value);
                }
            }
        }
    }
}
