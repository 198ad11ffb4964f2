using System;
using System.Reflection;

namespace FOG.Project.GUI
{
    /// <summary>
    /// Tells whether a binding's delegate holds no reference to an instance: a static method, or a
    /// lambda that captures nothing, which the current C# compiler emits as an instance method of a
    /// cached closure object without fields.
    /// </summary>
    internal static class StaticDelegate
    {
        public static bool IsStatic(Delegate method)
        {
            return method.Method.IsStatic ||
                   method.Target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Length == 0;
        }
    }
}
