/*
 * Ordered set of table row settings keyed by name. Rows are added as plain rows, as numeric rows
 * with a precision, or as text rows with a length. They can be looked up, moved and removed, and
 * are listed as name-caption pairs and as the names of visible rows.
 */
using System.Collections.Generic;

namespace FOG.Interfaces.Settings
{
    public interface ITableSetSetting : IBaseSetting
    {
        void AddNumericRowSetting(string name, string caption, string unit, bool isVisible, int precision, ProjectTypes engine);
        void AddRowSetting(string name, string caption, string unit, bool isVisible, ProjectTypes engine);
        void AddTextRowSetting(string name, string caption, string unit, bool isVisible, int length, ProjectTypes engine);
        bool IsRowSettingExist(string setItem);
        IFOGCellInfoSetting GetRowSetting(string setItem);
        void MoveUp(string setItem);
        void MoveDown(string setItem);
        void RemoveRowSetting(string setItem);

        int CountTable { get; }
        IDictionary<string, string> NameCaptionSet { get; }
        /// <summary>
        /// VisibleOrderNameSet is an IList rather than a dictionary, so it exposes the order of the
        /// visible rows.
        /// </summary>
        IList<string> VisibleOrderNameSet { get; }

        void SetAllItemsVisibility(bool value);
    }
}
