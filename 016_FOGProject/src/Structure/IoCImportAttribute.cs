using System;

namespace FOG.Project.Structure
{
    /// <summary>
    /// Marks a property a container fills: the key of the registration and the context it comes
    /// from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class IoCImportAttribute : Attribute
    {
        public const string EmptyStringKey = "";
        public const string FogContextKey = "FogContext";

        public IoCImportAttribute(string key, string contextKey)
        {
            Key = key;
            ContextKey = contextKey;
        }

        public string Key { get; private set; }

        public string ContextKey { get; private set; }
    }
}
