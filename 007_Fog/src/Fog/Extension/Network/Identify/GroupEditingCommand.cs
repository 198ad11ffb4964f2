/*
 * Provides a command that launches group editing through the project's object group factory and
 * passes it whether a usable map selection exists. A selection counts when a valid feature layer
 * has a non-empty selection and its feature class maps, by database name, to a project element
 * that allows group editing.
 */
using System;
using Fog.Extension.Impl;
using FOG.Interfaces;
using Fog.Extension.Properties;
using FOG.Common;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Project;
using System.Linq;

namespace Fog.Extension.Network.Identify
{
    public abstract class GroupEditingCommand : FogMxCommand
    {
        public GroupEditingCommand()
        {
            BitmapName = "Fog.Extension.Network.Identify.res.GroupEditingCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "FOGDesign_GroupEditingCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, Resources.GROUP_EDITING_BY_SELECTION_CAPTION);
        }

        protected override void OnClicked()
        {
            try
            {
                // HasSelections catches its own errors, so anything caught here comes from the
                // factory call and is shown with its full exception text.
                CurrentProject.Structure.ObjectGroupFactory.EditAllObjects(HasSelections());
            }
            catch(Exception e)
            {
                Context.ShowErrorMessage(e.ToString());
            }
        }

        private bool HasSelections()
        {
            try
            {
                // The query is lazy, and Any stops at the first matching layer, so later layers
                // are not examined.
                var fcInfo =
                    from layer in Context.DefaultMapContext.GetLayers(ArcMapLayerType.FeatureLayers).OfType<IFeatureLayer>()
                    where layer.Valid && layer.HasNotEmptySelection()
                    let featureClass = layer.FeatureClass
                    where featureClass != null
                    let datasetName = featureClass.GetFeatureClassName()
                    let fogElement = CurrentProject.Structure.GetElementByDatabaseName(datasetName)
                    where fogElement != null && fogElement.IsAllowGroupEditing
                    select layer;
                return fcInfo.Any();
            }
            catch(Exception)
            {
            }
            // This line is reached only when the query threw; such an error counts as having no
            // selection.
            return false;
        }

    }
}
