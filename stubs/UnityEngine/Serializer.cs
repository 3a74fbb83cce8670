// Stand-in for the Unity engine (4.x API): what Unity's serializer does to a script's fields. Fields it
// serializes are never null in a scene (strings, lists, arrays and [Serializable] classes are created
// empty), and Instantiate copies exactly those fields. Not Unity's code: written from what the scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serializer
    {
        const int MaxDepth = 7;
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static bool IsEngineType(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        static bool IsSerializableClass(Type t)
        {
            return (t.IsClass || (t.IsValueType && !t.IsPrimitive && !t.IsEnum)) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t)
                && !typeof(Object).IsAssignableFrom(t) && !t.IsGenericType && t.Assembly != typeof(object).Assembly
                && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static Type ElementType(Type t)
        {
            if (t.IsArray)
                return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return t.GetGenericArguments()[0];
            return null;
        }

        static bool IsSerializableValue(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && IsEngineType(t)) || IsSerializableClass(t);
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                return false;
            Type element = ElementType(f.FieldType);
            return element != null ? ElementType(element) == null && IsSerializableValue(element) : IsSerializableValue(f.FieldType);
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                    yield return f;
            }
        }

        /// <summary>Creates the serialized fields that are null, as loading a scene would.</summary>
        internal static void Fill(object target)
        {
            if (!IsEngineType(target.GetType()))
                Fill(target, 0);
        }

        static void Fill(object target, int depth)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (IsSerialized(f))
                    f.SetValue(target, Filled(f.GetValue(target), f.FieldType, depth));
            }
        }

        static object Filled(object value, Type type, int depth)
        {
            if (depth > MaxDepth)
                return value;
            Type element = ElementType(type);
            if (type == typeof(string))
                return value ?? "";
            if (element != null)
            {
                IList list = (IList)(value ?? (type.IsArray ? Array.CreateInstance(element, 0) : Activator.CreateInstance(type)));
                if (IsSerializableClass(element))
                {
                    for (int i = 0; i < list.Count; i++)
                        list[i] = Filled(list[i], element, depth + 1);
                }
                return list;
            }
            if (IsSerializableClass(type))
            {
                object instance = value ?? Activator.CreateInstance(type, true);
                Fill(instance, depth + 1);
                return instance;
            }
            return value;
        }

        /// <summary>
        /// Copies a component into its clone: the serialized fields of a script (references into the cloned
        /// hierarchy point at the clones), or all the state of an engine component.
        /// </summary>
        internal static void Copy(Component source, Component clone, Dictionary<Object, Object> map)
        {
            bool engine = IsEngineType(source.GetType());
            foreach (FieldInfo f in Fields(source.GetType()))
            {
                if (engine || IsSerialized(f))
                    f.SetValue(clone, CopyValue(f.GetValue(source), map, 0));
            }
            Behaviour behaviour = source as Behaviour;
            if (behaviour != null)
                ((Behaviour)clone).enabled = behaviour.enabled;
            if (!engine)
                Fill(clone, 0);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
                return null;
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            Type type = value.GetType();
            Type element = ElementType(type);
            if (element != null)
            {
                IList source = (IList)value;
                IList list = type.IsArray ? Array.CreateInstance(element, source.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < source.Count; i++)
                {
                    if (type.IsArray)
                        list[i] = CopyValue(source[i], map, depth + 1);
                    else
                        list.Add(CopyValue(source[i], map, depth + 1));
                }
                return list;
            }
            if (IsSerializableClass(type) && !type.IsValueType && depth <= MaxDepth)
            {
                object copy = Activator.CreateInstance(type, true);
                foreach (FieldInfo f in Fields(type))
                {
                    if (IsSerialized(f))
                        f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                }
                return copy;
            }
            return value;
        }
    }
}
