/*
 * Finds a program's member by name through reflection and invokes or sets it, reaching private
 * members the way the program's own entry points call them.
 */
using System;
using System.Reflection;

namespace Programs.Tests
{
    /// <summary>
    /// Calls the programs' own non-public members, the way their entry points do.
    /// </summary>
    internal static class ProgramRunner
    {
        public static object CallStatic(Type type, string method, params object[] args)
        {
            // GetMethod throws AmbiguousMatchException for an overloaded name and returns null for
            // a missing one, and the Invoke then throws; an exception inside the method arrives
            // wrapped in TargetInvocationException.
            return type.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, args);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        public static void SetStaticField(Type type, string field, object value)
        {
            // Only non-public static fields are searched.
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
        }
    }
}
