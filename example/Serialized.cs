/*
 * Writes private fields and calls lifecycle methods by name through reflection, so SettlementScene
 * can build its objects in single chained expressions. With returns its target so calls can chain,
 * Asset names a new ScriptableObject, and Send invokes a parameterless method such as Awake, Start
 * or Update.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Does what the engine's serializer and player loop do: fills serialized fields and sends the
    /// Awake, Start and Update messages.
    /// </summary>
    public static class Serialized
    {
        private const BindingFlags c_instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static T With<T>(this T p_target, string p_field, object p_value)
        {
            // GetField on a derived type does not return private fields declared on a base class,
            // so each type up the chain is asked with DeclaredOnly; the most derived type that
            // declares the name wins.
            for (var l_type = p_target.GetType(); l_type != null; l_type = l_type.BaseType)
            {
                var l_field = l_type.GetField(p_field, c_instance | BindingFlags.DeclaredOnly);
                if (l_field == null) continue;
                // SetValue does no numeric conversion, so the boxed value's type must be
                // assignable to the field's declared type.
                l_field.SetValue(p_target, p_value);
                return p_target;
            }

            // Reached only when no type in the chain up to object declares the name.
            throw new MissingFieldException(p_target.GetType().Name, p_field);
        }

        public static T Asset<T>(string p_name) where T : ScriptableObject, new()
        {
            return new T { name = p_name };
        }

        public static void Send(MonoBehaviour p_target, string p_message)
        {
            // GetMethod returns null for an unknown name, and the Invoke then throws
            // NullReferenceException.
            p_target.GetType().GetMethod(p_message, c_instance).Invoke(p_target, null);
        }
    }
}
