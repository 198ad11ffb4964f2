/*
 * Adds a command that shows the cross-section editor window of the current project's structure. It
 * is enabled only when the structure exists and has a cross-sections element backed by an ESRI
 * feature class.
 */
using System;
using System.Runtime.InteropServices;

using FOG.Common;
using FOG.Interfaces;

using FOG.Extension.Properties;

namespace FOG.Extension.Network
{
	/// <summary>
	/// Command for editor of structures
	/// </summary>
	[ProgId("FOG.Extension.Network.CrossingSectionEditorCommand"), ComVisible(true), Guid("2C254077-092F-4ca7-AA26-249FDBE7B3DD"), ClassInterface(ClassInterfaceType.None)]
	public sealed class CrossingSectionEditorCommand : FOGMxCommand
	{
		public CrossingSectionEditorCommand()
		{
			BitmapName = "FOG.Extension.Network.res.CrossingSectionEditor.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();
			m_commandName = "Network_CrossingSectionEditorCommand";
		}

		#region implementing abstract members
		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.Unknown,
				Resources.CROSSING_SECTION_EDITOR_COMMAND);													
		}
		#endregion        
		
		/// <summary>
		/// Called when item clicked
		/// </summary>
		protected override void OnClicked()
		{            
            // The cross-sections element owns the window; the command only asks it to show.
            CurrentProject.Structure.CrossingSections.Editor.ShowWindow(true);            
			return;
		}

        /// <summary>
        /// Checks whether command enbled
        /// </summary>		
        protected override bool IsEnabled()
        {
            IFogStructure structure = CurrentProjectStructure;

            // Each && test guards the next: a missing structure or element stops evaluation before
            // the element or its feature class is dereferenced. The element lookup runs twice.
            return
                base.IsEnabled() &&
                structure != null &&
                structure[StructureConstants.CrossSections.ELEMENT_NAME] != null &&
                structure[StructureConstants.CrossSections.ELEMENT_NAME].ESRIFeatureClass != null;
        }        		
	}
}
