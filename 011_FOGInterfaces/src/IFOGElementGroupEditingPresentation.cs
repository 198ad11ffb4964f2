/*
 * Describes how group-edited fields are laid out in a Windows Forms view: field order, titles,
 * index-to-name pairs, per-field widths, the sorted field with its sort order, and an Initialize
 * step that takes the element.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGElementGroupEditingPresentation.
  /// </summary>
  public interface IFogElementGroupEditingPresentation
  {
    IList<string> FieldOrder { get; }

    IDictionary<string, string> FieldTitles { get; }

    IEnumerable<KeyValuePair<int, string>> FieldIndexes { get; }

    IEnumerable<string> OrderedFieldNames { get; }

    void Initialize(IFogElement element);

    int GetFieldWidth(string name);
    void SetFieldWidth(string name, int value);

    string GetFieldTitle(string name);

    string GetFieldNameByIndex(int index);

    SortOrder SortOrder { get; set; }
    string SortedField { get; set; }


  }
}
