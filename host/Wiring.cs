// Helpers for building scenes in code: children with components, private inspector fields set by name,
// and a filler that gives every unassigned GameObject or engine-component field a new child object, for
// the references that only need some object to exist.
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
    public static class Wiring
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            GameObject child = new GameObject(name, components);
            if (parent != null)
            {
                child.transform.SetParent(parent.transform, false);
            }
            return child;
        }

        public static T Add<T>(GameObject parent, string name) where T : Component
        {
            return Child(parent, name, typeof(T)).GetComponent<T>();
        }

        public static FieldInfo Field(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Fields);
                if (f != null)
                {
                    return f;
                }
            }
            throw new ArgumentException(type.Name + " has no field " + name);
        }

        /// <summary>Sets a field by name, as the inspector sets a serialized field.</summary>
        public static T Set<T>(T target, string field, object value)
        {
            Field(target.GetType(), field).SetValue(target, value);
            return target;
        }

        /// <summary>Gives each unassigned GameObject or engine-component inspector field of the game's
        /// scripts under root a new child object of that name.</summary>
        public static void Fill(GameObject root)
        {
            foreach (MonoBehaviour script in root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                for (Type t = script.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(Fields))
                    {
                        if (f.IsStatic || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        {
                            continue;
                        }
                        if (f.GetValue(script) as UnityEngine.Object != null)
                        {
                            continue;
                        }
                        if (f.FieldType == typeof(GameObject))
                        {
                            f.SetValue(script, Child(script.gameObject, f.Name));
                        }
                        else if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == typeof(Engine).Assembly && !f.FieldType.IsAbstract)
                        {
                            GameObject child = f.FieldType == typeof(Transform) ? Child(script.gameObject, f.Name) : Child(script.gameObject, f.Name, f.FieldType);
                            f.SetValue(script, child.GetComponent(f.FieldType));
                        }
                    }
                }
            }
        }
    }
}
