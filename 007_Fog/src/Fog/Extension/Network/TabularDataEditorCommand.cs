/*
 * Opens the tabular data editor window of the current project. The command is enabled only outside
 * Hystem Extran projects, and only when the tabular data element exists and is a feature class.
 */
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;

namespace Fog.Extension.Network
{
    public abstract class TabularDataEditorCommand : FogMxCommand
    {
        public TabularDataEditorCommand()
        {
            BitmapName = "Fog.Extension.Network.res.TabularDataEditor.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Network_TabularDataEditorCommand";
        }

        //{region overriden methods}

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, new[]
                                                           {
                                                               Resources.TABULAR_DATA_EDITOR_COMMAND,
                                                           });
        }


        protected override void OnClicked()
        {
            // Calls ShowWindow with true; unlike the other commands, this one catches no exception
            // here.
            CurrentProject.Structure.TabularData.Editor.ShowWindow(true);
        }


        protected override bool IsEnabled()
        {
            // The && chain stops at the first false, so the element is null-checked before
            // IsFeatureClass is read; the structure is indexed twice.
            return base.IsEnabled()
// HYSTEM workspace is opened so FOG_MM_TABULARDATA does not exist! but HYSTEM geodatabase open in edit mode breaks HYSTEM:( 
                && !IsCurrentProjectHystemExtran  
                && CurrentProject.Structure[StructureConstants.TabularData.ELEMENT_NAME] != null
                && CurrentProject.Structure[StructureConstants.TabularData.ELEMENT_NAME].IsFeatureClass
                ;
        }

        //{endregion}
    }
}
