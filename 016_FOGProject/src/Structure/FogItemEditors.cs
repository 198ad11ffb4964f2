/*
 * Opens the matching editor or info window for an element of the FOG structure. Catchment elements
 * go to the catchment view. Elements with an object group resolve the object by OID and show its
 * info dialog; the filter-based path first turns a face ID into an OID. Other elements go to a
 * parameter set manager that has a set for them, or else to the tabular data, time series or cross
 * section editors.
 */
using System.Linq;

namespace FOG.Project.Structure
{
  using System.Windows.Forms;
  using FOG.Common;
  using FOG.Interfaces;

  public class FogItemEditors : IFogItemEditors
  {
    public FogItemEditors(IFogStructure structure)
    {
      Structure = structure;
    }

    protected IFogStructure Structure { get; private set; }

    /// <summary>
    /// Does nothing for an empty name or a negative OID. Manholes and pipes are first raised to
    /// their top object, and an item without its own control is replaced by its parent, one level
    /// only, before the non-modal dialog opens.
    /// </summary>
    public virtual void Show(IWin32Window owner, string elementName, int oid)
    {
      if (!string.IsNullOrEmpty(elementName) && oid > -1) {
        if (Structure.Catchment.FOGCatchmentElementNames.Contains(elementName)) {
          Structure.Catchment.ShowCatchment(elementName, oid, false);
        } else {
          IFogObjectGroup group = Structure.ObjectGroupFactory.GetGroup(elementName);
          if (group != null) {
            IFogObject item = group.GetObject(oid);
            if (item != null) {
              if (elementName == StructureConstants.Manholes.ELEMENT_NAME || 
                 elementName == StructureConstants.Pipes.ELEMENT_NAME) {
                item = Structure.ObjectGroupFactory.GetTopObject(item);
              }
              if (item.HasOwnControl == false && item.Parent != null) {
                item = item.Parent;
              }

              item.ShowNotModalInfoDialog();
            }
          }
        }
      }
    }

    /// <summary>
    /// Modal counterpart of Show, without the top-object and parent substitutions; the result is
    /// always DialogResult.None.
    /// </summary>
    public virtual DialogResult ShowDialog(IWin32Window owner, string elementName, int oid)
    {
      if (!string.IsNullOrEmpty(elementName) && oid > -1) {
        if (Structure.Catchment.FOGCatchmentElementNames.Contains(elementName)) {
          Structure.Catchment.ShowCatchment(elementName, oid, true);
        } else {
          IFogObjectGroup group = Structure.ObjectGroupFactory.GetGroup(elementName);
          if (group != null) {
            IFogObject item = group.GetObject(oid);
            if (item != null) {
              item.ShowModalInfoDialog();
            }
          }
        }
      }

      return DialogResult.None;
    }

    private void ShowDialog(IWin32Window owner, IFogItemEditorFilter filter)
    {
      string elementName = filter.ElementName;
      string id = filter.Id;

      // Stays -1 when the name or id is empty or no row has that face ID value, and Show then does
      // nothing.
      int oId = -1;

      if (!string.IsNullOrEmpty(elementName) && !string.IsNullOrEmpty(id)) {
        var element = Structure[elementName];
        if (element != null) {
          var row = GdbUtils.GetRowByFieldValue(element.ESRITable, element.Fields.FaceIDField.ESRIIndex, id);
          if (row != null) {
            oId = row.OID;
          }
          // The row is released once its OID has been read.
          CommonUtils.ReleaseComObject(row);
        }
      }

      Show(owner, elementName, oId);
    }

    /// <summary>
    /// Elements with an object group take the OID path; all others go to the custom editors.
    /// </summary>
    public void ShowEditor(IWin32Window owner, IFogItemEditorFilter filter)
    {
      var element = Structure[filter.ElementName];
      if (element.FogObjectGroup != null) {
        ShowDialog(owner, filter);
        return;
      }

      ShowEditorForCustomItems(owner, filter);
    }

    private void ShowEditorForCustomItems(IWin32Window owner, IFogItemEditorFilter filter)
    {
      IFogParameterSetManager parameterSetManager = Structure.ParameterSetManager;
      if (parameterSetManager != null &&
          parameterSetManager.ParameterSets != null &&
          parameterSetManager.ParameterSets[filter.ElementName] != null) {
        parameterSetManager.Show(owner, filter);
        return;
      }

      ShowInSpecializedEditor(filter);
    }

    private void ShowInSpecializedEditor(IFogItemEditorFilter filter)
    {
      string elementName = filter.ElementName;
      string id = filter.Id;

      if (elementName == StructureConstants.TabularData.ELEMENT_NAME) {
        if (id != null) {
          Structure.TabularData.Editor.ShowWindow(id);
          return;
        } else {
          object value = filter.FilteringFieldValue;
          // Only a boxed short counts here; an int of the same value falls through to
          // ShowWindow(true).
          if (value != null && value is short) {
            Structure.TabularData.Editor.ShowWindow((short)value);
            return;
          }
          Structure.TabularData.Editor.ShowWindow(true);
          return;
        }
      }

      if (elementName == StructureConstants.TimeSeries.ELEMENT_NAME) {
        if (id != null) {
          Structure.TimeSeriesSet.Editor.ShowWindow(id);
          return;
        } else {
          object value = filter.FilteringFieldValue;
          if (value != null && value is short) {
            Structure.TimeSeriesSet.Editor.ShowWindow((short)value);
            return;
          }
          Structure.TimeSeriesSet.Editor.ShowWindow(true);
          return;
        }
      }

      // An element name matching none of these three opens nothing.
      if (elementName == StructureConstants.CrossSections.ELEMENT_NAME) {
        if (id != null) {
          Structure.CrossingSections.Editor.ShowWindow(id);
        } else {
          Structure.CrossingSections.Editor.ShowWindow(true);
        }
      }
    }

    public virtual void ShowCrossingSection(int pipeObjectId)
    {
    }
  }

  public class FogItemEditorFilter : IFogItemEditorFilter
  {
    public string ElementName
    {
      get;set;
    }

    public string Id
    {
      get;set;
    }

    public object FilteringFieldValue
    {
      get;
      set;
    }
  }
}
