using System;
using System.Collections.Generic;
using System.Data;

namespace Evdania.Business.Framework
{
    /// <summary>
    /// Defines reactions on extensions of BusinessEntity objects. (mandant extensions for ex.)
    /// </summary>
    public interface IExtendedObject
    {   
        /// <summary>
        /// Fills the extended fields with extension data.
        /// </summary>
        /// <param name="myExtTables"></param>
        void FillExtensionsFromDB(Dictionary<String, DataTable> myExtTables);

        /// <summary>
        /// Gets the extension map for this type of object.
        /// </summary>
        /// <param name="IsGips">if set to <c>true</c> [is gips].</param>
        /// <returns></returns>
        Dictionary<String, String> GetExtensionMap(bool IsGips);
    }
}
