/*
 * Indexable list of profile table rows, added one at a time or in bulk. GetSettingNames lists the
 * setting names, and GetRowsCorrespondingToSetting enumerates the rows that belong to one of those
 * names.
 */
using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface ITableRowArray : IEnumerable<IProfileTableRow>
    {
        /// <summary>
        /// Обращение по index
        /// </summary>
        /// <param name="index">индекс</param>
        /// <returns>Объект по адресу index</returns>
        IProfileTableRow this[Int32 index] { get; set; }

        Int32 Count { get; }
        void Add(IProfileTableRow profileTableRow);
        void AddRows(IEnumerable<IProfileTableRow> profileTableRows);
        void Clear();

        IList<String> GetSettingNames();
        IEnumerable<IProfileTableRow> GetRowsCorrespondingToSetting(String settingName);
    }  
}
