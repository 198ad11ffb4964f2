using System;

namespace Evdania.Extran.Database
{
    /// <summary>
    /// Marks a class or property as written to the result (report) database (see DBAttribute).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public sealed class ResultOutputAttribute : DBAttribute
    {
        public ResultOutputAttribute(string hinweis) : base(hinweis)
        {
        }

        public ResultOutputAttribute(int laenge) : base(laenge)
        {
        }
    }
}
