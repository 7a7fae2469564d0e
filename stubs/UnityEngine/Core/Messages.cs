// Part of the UnityEngine stand-in: calls a script's messages (Awake, Update, OnCollisionEnter2D, ...)
// by name, private or public, declared anywhere in its class hierarchy, as Unity does. An exception
// thrown by a message is logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<(Type, string, bool), MethodInfo> Cache = new Dictionary<(Type, string, bool), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, bool hasArg)
        {
            var key = (type, name, hasArg);
            MethodInfo method;
            if (Cache.TryGetValue(key, out method))
                return method;
            method = Lookup(type, name, hasArg ? 1 : 0);
            if (method == null && hasArg)
                method = Lookup(type, name, 0);
            Cache[key] = method;
            return method;
        }

        private static MethodInfo Lookup(Type type, string name, int parameterCount)
        {
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (var candidate in t.GetMethods(Flags))
                {
                    if (candidate.Name == name && candidate.GetParameters().Length == parameterCount && !candidate.IsGenericMethodDefinition)
                        return candidate;
                }
            }
            return null;
        }

        internal static bool Has(Object target, string name, bool hasArg)
        {
            return Find(target.GetType(), name, hasArg) != null;
        }

        /// <summary>Calls the message if the target has it; a returned IEnumerator runs as a coroutine.</summary>
        internal static void Send(Object target, string name, object arg, bool hasArg)
        {
            var result = Call(target, name, arg, hasArg);
            var routine = result as IEnumerator;
            var script = target as MonoBehaviour;
            if (routine != null && !ReferenceEquals(script, null))
                Coroutines.Start(script, routine, null);
        }

        /// <summary>Calls the method and returns its result (null when it is missing or throws).</summary>
        internal static object Call(Object target, string name, object arg, bool hasArg)
        {
            var method = Find(target.GetType(), name, hasArg);
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                World.LogException(e.InnerException ?? e);
                return null;
            }
        }
    }
}
