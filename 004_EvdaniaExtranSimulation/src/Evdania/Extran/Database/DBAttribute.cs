using System;

namespace Evdania.Extran.Database
{
    /// <summary>
    /// Marks a class or a property for a database. On a class, Hinweis names the table; on a
    /// property it names the column type ("int", "long", "double", "DateTime", "string", ...).
    /// A number as argument means a text column of that length.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public abstract class DBAttribute : Attribute
    {
        protected DBAttribute(string hinweis)
        {
            Hinweis = hinweis;
        }

        protected DBAttribute(int laenge)
        {
            Hinweis = "string";
            Laenge = laenge;
        }

        /// <summary>Table name (class) or column type (property).</summary>
        public string Hinweis { get; }

        /// <summary>Length of a text column; 0 when none was given.</summary>
        public int Laenge { get; }
    }
}
