/*
 * A COM-visible command that opens group editing for all objects selected in the current project.
 * It is enabled only when at least one valid feature layer on the default map has a non-empty
 * selection and a feature class. That class's dataset name must resolve to a project element that
 * allows group editing. Errors on click are shown as a message, while errors in the enablement
 * query leave the command disabled.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using FOG.Common.eNet;
using FOG.Project.Network;
using FOG.Extension.Properties;
namespace FOG.Extension.Network.Identify
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("A69C0BAC-863F-4b47-9414-FAC8B33B9C53")]
    [ComVisible(true)]
    [ProgId(PROG_ID)]
    public sealed class GroupEditingCommand : FOGMxCommand
    {
        public const string PROG_ID = "FOG.Extension.Network.GroupEditingCommand";
        public const string GUID = "A69C0BAC-863F-4b47-9414-FAC8B33B9C53";
        
        public GroupEditingCommand()
        {
            BitmapName = @"FOG.Extension.Network.Design.res.GroupEditingCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "FOGDesign_GroupEditingCommand";
        }
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Any, Resources.GROUP_EDITING_BY_SELECTION_CAPTION);
        }

        protected override void OnClicked()
        {
            try
            {
                CurrentProject.Structure.ObjectGroupFactory.EditAllSelectedObjects();
            }
            catch (Exception e)
            {
                Context.ShowErrorMessage(e.ToString());
            }
        }
        /// <summary>
        /// The LINQ chain resolves each selected layer to its dataset name and then to its project
        /// element. The nested anonymous objects only carry the layer along, which is why the final
        /// Select reaches e.e.e.layer. Any ends the enumeration at the first qualifying layer.
        /// </summary>
        protected override bool IsEnabled()
        {
            if (base.IsEnabled())
            {
                try
                {
                    return Context
                        .DefaultMapContext.GetLayers(ArcMapLayerType.FeatureLayer)
                        .OfType<IFeatureLayer>()
                        .Where((layer) => layer.Valid && CartoUtils.HasNotEmptySelection(layer))
                        .Select(layer => new { layer = layer, featureClass = layer.FeatureClass })
                        .Where(e => e.featureClass != null)
                        .Select(e => new { e, datasetName = GdbUtils.GetFeatureClassName(e.featureClass) })
                        .Select(e => new { e, fogElement = CurrentProject.Structure.GetElementByDatabaseName(e.datasetName) })
                        .Where(e => e.fogElement != null && e.fogElement.IsAllowGroupEditing)
                        .Select(e => e.e.e.layer)
                        .Any();
                }
                catch (Exception)
                { }
            }
            // Reached when the base check fails or the layer query throws.
            return false;
        }
    }
}
