/*
 * Toolbar command that opens the tabular data editor window of the current project. IsEnabled
 * restricts it to projects that are not HystemExtran and whose structure holds a tabular data
 * element that is a feature class.
 */
using System;
using System.Windows.Forms;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;
using System.Runtime.InteropServices;
using FOGMx = FOG.Common.SpatialUtils;

using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Editor;




namespace FOG.Extension.Network
{
    [Guid("E3A30035-2743-4edf-B98D-3B4CD14300CC")]
    [ProgId("FOG.Extension.Network.TabularDataEditorCommand")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public sealed class TabularDataEditorCommand : FOGMxCommand
    {
        #region class constructor

        /// <summary>
        /// Instantiates the TabularDataEditorCommand class.
        /// </summary>
        public TabularDataEditorCommand()
            : base()
        {
            base.BitmapName = "FOG.Extension.Network.res.TabularDataEditor.bmp";
            base.ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "Network_TabularDataEditorCommand";
        }

        #endregion

        public override void ResetCaptionMessageTooltip()
        {
            base.SetCaptionMessageTooltip(ProjectTypes.Any,
                                          new string[] {Resources.TABULAR_DATA_EDITOR_COMMAND});
        }

        protected override void OnClicked()
        {
            // The window is shown by passing true, with no error handling around the call.
            CurrentProject.Structure.TabularData.Editor.ShowWindow(true);
        }

        protected override bool IsEnabled()
        {
            // Conditions short-circuit from left to right: the base check, then the project type,
            // then the element lookup for null before IsFeatureClass is read. A missing element
            // therefore yields false rather than an exception.
            return base.IsEnabled() && !base.IsCurrentProjectHystemExtran && CurrentProject.Structure[
                                                      StructureConstants.TabularData.ELEMENT_NAME] != null
                   && CurrentProject.Structure[
                          StructureConstants.TabularData.ELEMENT_NAME].IsFeatureClass;
        }
    }
}
