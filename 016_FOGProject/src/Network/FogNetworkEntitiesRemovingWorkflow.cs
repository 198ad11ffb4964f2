/*
 * Deletes the selected network features after the user confirms. MakesSense returns true only
 * while the current project is being edited and at least one mapped feature layer has a non-empty
 * selection and is editable through the editor. Any exception in that check is traced and gives
 * false. DeleteSelected builds a remover over the current project structure, collects the items,
 * shows a yes/no prompt and then deletes. Both the collect and the delete step run between a Busy
 * and a DefaultCursor cursor call.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Network
{
    public class FogNetworkEntitiesRemovingWorkflow
    {
        public IFogExtension Extension { get; set; }
        public FOG.Common.ApplicationContext Context { get; set; }

        public bool MakesSense()
        {
            try
            {
                // Checked before the layer scan, so no layers are queried while editing is off.
                if (!Extension.Editor.IsEditingCurrentProject)
                    return false;

                var removableFociLayers = Context.DefaultMapContext.GetLayers(ArcMapLayerType.FogMappedFeatureLayer)
                    .OfType<IFeatureLayer>()
                    .Where(layer => CartoUtils.HasNotEmptySelection(layer))
                    .Where(layer => Context.DefaultMapContext.CanEditLayerViaEditor(layer));

                return removableFociLayers.Any();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
            return false;
        }

        public void DeleteSelected()
        {
            var itemsToDelete = new FogNetworkEntitiesRemover
            {
                Structure = Extension.ProjectRepository.CurrentProject.Structure,
                Context = Context
            };

            Context.GetMouseCursor(MouseCursorType.Busy);
            try
            {
                itemsToDelete.CollectItemsToDelete();
            }
            finally
            {
                // Runs in finally, so the default cursor call still happens when collecting
                // throws.
                Context.GetMouseCursor(MouseCursorType.DefaultCursor);
            }

            if (itemsToDelete.HasItemsToDelete)
            {
                // Only Yes continues: No or closing the box returns with the collected items left
                // undeleted.
                if (DialogResult.Yes != Context.ShowMessage(
                    Resources.ARE_YOU_SURE_DELETING_FEATURES,
                    Resources.CONFIRM_FEATURE_DELETE,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1))
                    return;
                Context.GetMouseCursor(MouseCursorType.Busy);
                try
                {
                    itemsToDelete.DeleteSelectedItems();
                }
                finally
                {
                    Context.GetMouseCursor(MouseCursorType.DefaultCursor);
                }
            }
        }
    }
}
