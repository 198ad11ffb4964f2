/*
 * Deletes the selected catchment features of the chosen runoff area type, or of every type in the
 * selected group when no single type is chosen. OnClicked builds a SelectedCatchmentsEraser from
 * the project structure and application context. DeleteSelected opens one workspace editing
 * operation and turns each target layer's selection into object names through
 * CollectSelectedItemNames. It passes those names to the catchment model for deletion, then clears
 * and redraws the layer. Errors abort the operation, are rethrown by the eraser and shown by
 * OnClicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Carto;
using FOG.Common;
using FOG.Extension.Catchment.ToolBarCatchmentConstruction.CatchmentToolsHelp;
using FOG.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;

namespace FOG.Extension.Catchment.ToolBarCatchmentConstruction
{
  /// <summary>
  /// Summary description for DeleteSelectedCatchmentsCommand.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true), Guid("65D45C1C-8F08-4feb-9AFA-E0CB37EF3289")]
  [ProgId("FOG.Extension.Catchment.DeleteSelectedCatchmentsCommand")]
  public sealed class DeleteSelectedCatchmentsCommand : FOGMxCommand
  {
    #region Constructor

    public DeleteSelectedCatchmentsCommand()
    {
      BitmapName = "FOG.Extension.Catchment.ToolBarCatchmentConstruction.res.DeleteSelectedCatchmentsCommand.bmp";

      ResetCategory();

      ResetCaptionMessageTooltip();

      m_commandName = "Catchment_DeleteSelectedCatchmentsCommand";
    }

    #endregion

    #region base overrides

    public override
      void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Any, new[]{Resources.DELETE_SELECTED_CATCHMENTS});
      SetCaptionMessageTooltip(ProjectTypes.SewerageNetwork, new[]{Resources.DELETE_SELECTED_DEMAND_ZONE_CAPTION});
      SetHystemExtranCaptionMessageTooltip(new[]{Resources.DELETE_SELECTED_AREAS});
    }

    protected override
      void OnClicked()
    {
      try
      {
        // A new eraser is built on each click; both properties must be set before DeleteSelected,
        // which reads them.
        var eraser = new SelectedCatchmentsEraser
          {
            Structure = CurrentProject.Structure,
            Context = Context
          };

        eraser.DeleteSelected();
      }
      catch (Exception ex)
      {
        Context.ShowErrorMessage(ex.Message + Environment.NewLine + ex);
      }
    }

    protected override
      bool IsEnabled()
    {
      if (base.IsEnabled() == false) return false;

      if (Extension.Editor.IsEditingCurrentProject)
      {
        // Enabled when any area type in any group has a feature-class element with a selection.
        // That is wider than what DeleteSelected processes, which is only the selected type or
        // group.
        return CurrentProject.Structure.RunoffAreaTypes
          .Any(group => group.Any(areaType => areaType != null && areaType.Element != null && areaType.Element.IsFeatureClass && areaType.Element.IsExistSelection));
      }

      return false;
    }

    #endregion

    #region Nested type: SelectedCatchmentsEraser

    /// <summary>
    /// Holds the deletion logic for one click; its only state is the two properties below.
    /// </summary>
    private
      class SelectedCatchmentsEraser
    {
      #region properties

      public IFogStructure Structure { get; set; }
      public ApplicationContext Context { get; set; }

      #endregion

      #region public methods

      public
        void DeleteSelected()
      {
        var workspaceOperation = FogWorkspaceEditingOperation.Create(Structure.Workspace);

        try
        {
          workspaceOperation.StartEditing();

          var runoffTypes = GetTargetRunoffTypes();

          // Several area types can share one element; Distinct keeps each element once, so its
          // selection is read and deleted only once.
          var elements = runoffTypes
            .Where(areaType => areaType != null && areaType.Element != null)
            .Select(areaType => areaType.Element)
            .Distinct();

          foreach (var areaElement in elements)
          {
            // Elements that are not feature classes or have nothing selected are skipped; if none
            // qualify, the session still starts and commits with no deletions.
            if (areaElement.IsFeatureClass && areaElement.IsExistSelection)
            {
              // collect names
              var itemNamesList = CollectSelectedItemNames(areaElement);

              // delete names
              if (itemNamesList.Count > 0)
              {
                var featureLayer = areaElement.ESRIFeatureLayer;

                // Deletion is one call per element with all of its names. Example: three selected
                // features in one layer give three names in a single DeleteCatchments call.
                Structure.Catchment.DeleteCatchments(itemNamesList);

                // deselect & redraw
                Context.DefaultMapContext.ClearSelection(featureLayer);
                Context.DefaultMapContext.Refresh(featureLayer);
              }
            }
          }

          // One commit covers every element, so a single undo restores all affected layers.
          workspaceOperation.StopEditing(Resources.DELETE_SELECTED_AREAS);
        }
        catch (Exception)
        {
          // Rethrown after aborting so that OnClicked can report the error.
          workspaceOperation.AbortEditing();
          throw;
        }
      }

      #endregion

      #region private methods

      private static
        IFOGGroupObjectNamesList CollectSelectedItemNames(IFogElement areaElement)
      {
        var featureLayer = areaElement.ESRIFeatureLayer;
        var fogObjectGroup = areaElement.FogObjectGroup;

        IFOGGroupObjectNamesList nameList = new FogGroupObjectNamesList();

        var idField = areaElement.Fields.IDField;
        // The where clause is empty and only the ID field is requested; which rows come back is
        // left to the cursor built on the layer.
        var queryFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(areaElement, true, false, idField.InternalName), string.Empty);

        using (var cursor = FOGCursor.MakeSearchCursor(featureLayer, queryFilter, true, CursorOptions.UpdateCursor))
        {
          foreach (var row in cursor.Rows)
          {
            var objectID = GdbUtils.GetRowValue(row, idField.ESRIIndex).ToString();
            // Each name pairs the object's ID, converted to text, with its OID.
            var name = fogObjectGroup.CreateObjectName(objectID, row.OID);

            nameList.Add(name);
          }
        }

        // Released after the cursor's using block has ended.
        CommonUtils.ReleaseComObject(queryFilter);

        return nameList;
      }

      #endregion

      #region private methods

      private
        IEnumerable<IFogRunoffSourceAreaType> GetTargetRunoffTypes()
      {
        // A single chosen area type wins; otherwise the whole selected group is used.
        var selectedType = Structure.RunoffAreaTypes.SelectedItem;
        
        if (selectedType != null)
          return new[] {selectedType};

        return Structure.RunoffAreaTypes.SelectedGroup;
      }

      #endregion
    }
    #endregion
  }
}
