using System;

namespace Evdania.Extran.Database
{
    /// <summary>
    /// Marks a class or property as stored in the model database (see DBAttribute).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public sealed class DBModelAttribute : DBAttribute
    {
        public DBModelAttribute(string hinweis) : base(hinweis)
        {
        }

        public DBModelAttribute(int laenge) : base(laenge)
        {
        }
    }
}
