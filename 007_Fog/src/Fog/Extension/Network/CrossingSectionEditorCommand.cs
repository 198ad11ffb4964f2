/*
 * Implements an abstract command that opens the cross-section editor window of the current
 * project. It is enabled only when the project structure holds a cross-section element, and that
 * element has an ESRI feature class behind it.
 */
using Fog.Extension.Properties;
using FOG.Interfaces;

namespace Fog.Extension.Network
{
    /// <summary>
    /// Summary description for CrossingSectionEditorCommand.
    /// </summary>
    public abstract class CrossingSectionEditorCommand : Impl.FogMxCommand
    {
        #region Class Constructors

        protected CrossingSectionEditorCommand()
        {
            this.BitmapName = "Fog.Extension.Network.res.CrossingSectionEditor.bmp";
            this.ResetCaptionMessageTooltip();
            this.CommandName = "Network_CrossingSectionEditorCommand";
        }

        #endregion

        #region IFogMxCommand Members

        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.Undefined,
                Resources.CROSSING_SECTION_EDITOR_COMMAND);
        }

        #endregion

        #region ICommandSubTyper Members

        protected override void OnClicked()
        {
            // The project structure is reached through CurrentProject.Structure, whereas IsEnabled
            // reads CurrentProjectStructure.
            CurrentProject.Structure.CrossingSections.Editor.ShowWindow(true);
        }

        protected override bool IsEnabled()
        {
            IFogStructure structure = this.CurrentProjectStructure;
            // The conditions short-circuit in order, so the indexer runs only on a non-null
            // structure. The explicit cast throws InvalidCastException if the element under that
            // name is not an IFogDataLayerSet.
            return base.IsEnabled() && structure != null
                && structure[StructureConstants.CrossSections.ELEMENT_NAME] != null
                && ((IFogDataLayerSet)structure[StructureConstants.CrossSections.ELEMENT_NAME]).ESRIFeatureClass != null;
        }

        #endregion
    }
}
