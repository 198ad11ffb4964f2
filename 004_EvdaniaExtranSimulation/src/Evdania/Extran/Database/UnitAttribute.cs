using System;

namespace Evdania.Extran.Database
{
    /// <summary>
    /// The unit of a property's value, as shown beside it (e.g. "m", "l/s").
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class UnitAttribute : Attribute
    {
        public UnitAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
