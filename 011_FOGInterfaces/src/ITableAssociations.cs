using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface ITableAssociations
    {
        /// <summary>
        /// Picks one of the candidate table names and returns its index in the list.
        /// </summary>
        Int32 GetAppropriateTableNameIndex(IList<String> candidates);
        Int16 ContentType { get; set; }

        /// <summary>
        /// Element the associations point to.
        /// </summary>
        IFogElement TargetElement { get; }
    }
}
