/*
 * Provides a map tool that creates or edits items of the project's info element. Clicking the tool
 * starts a rectangle-selection helper, and deactivating the tool cancels any selection still in
 * progress. When a finished selection reaches OnStopSelect, the envelope's opposite corners are
 * converted to screen pixels. A box under the pixel tolerance in both width and height counts as a
 * point click and creates a new item at the centre. Any larger box is passed as an envelope for
 * editing existing items. The tool is enabled only during an edit session on the current project
 * that has an info element.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ESRI.ArcGIS.ADF;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project.SpecificObjects.Info;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Extension.Properties;
using FOG.Common.ArcGisSystem;

namespace FOG.Extension.Network
{
	/// <summary>
	/// Summary description for ArbitraryInfoItemTool.
	/// </summary>
	[Guid("9FF17FDA-2AF0-4242-B5B9-EE8591001694")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[ProgId("FOG.Extension.Network.ArbitraryInfoItemTool")]
	public sealed class ArbitraryInfoItemTool : FOGMxTool
	{
		/// <summary>
		/// The limit is in screen pixels and is compared with a strict less-than, so a width or
		/// height of exactly 5 already counts as a drag.
		/// </summary>
		const int TOLERANCE_IN_PIXELS = 5;

        public ArbitraryInfoItemTool()
		{
            CurrentCursor = Cursors.Cross;
            BitmapName = "FOG.Extension.Network.res.ArbitraryInfoItemTool.bmp";
            ResetCategory();

			ResetCaptionMessageTooltip();

            m_commandName = "FOG_Extension_Network_ArbitraryInfoItemTool";
		}

        #region  Interaction with FOGCommand system

        /// <summary>
        /// Вызывается для всех проектов
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown,
                 Resources.ARBITRARY_INFO_TOOL_CAPTION);  	
        }


        protected override void OnClicked()
        {
            // Each click builds a fresh selection helper bound to the ArcMap application and this
            // tool, replacing any earlier reference held in the field.
            m_mapSelection = new FogMapSimpleSelectionByRectangle(
                (IMxApplication)Context.Application, this);
        }

        public override bool OnDeactivate()
        {
            // BreakSelect stops an unfinished selection. Clearing the field means a second
            // deactivation skips this block.
            if (m_mapSelection != null)
            {
                m_mapSelection.BreakSelect();
                m_mapSelection = null;
            }

            return base.OnDeactivate();
        }

        public override void OnStopSelect(IGeometry selection)
        {
            IEnvelope envelope = selection.Envelope;
            // The centre is computed from the selection envelope and is used only when the
            // selection turns out to be a click.
            IPoint selectionCenter = GeometryUtils.GetCenterPoint(selection.Envelope);
            // These hold the screen positions of the envelope's upper-left and lower-right
            // corners. Only their absolute differences are used, so the order of the corners does
            // not affect the result.
            Point screenUpperRight = Context.DefaultMapContext.GetMouseCoordFromMapPoint(envelope.UpperLeft);
            Point screenLowerLeft = Context.DefaultMapContext.GetMouseCoordFromMapPoint(envelope.LowerRight);

            // The info element is fetched again on every selection, because the dataset wrapper is
            // rebuilt around it each time.
            IFogElement infoElement = CurrentProject.Structure[StructureConstants.Info.ELEMENT_NAME];
            InfoObjectDataset infoDS = new InfoObjectDataset(infoElement);

            // Both sides must be under the tolerance. For example, a 3 by 4 pixel box creates a
            // new item, while a 3 by 5 box edits existing items, since 5 is not less than 5.
            if (Math.Abs(screenUpperRight.X - screenLowerLeft.X) < TOLERANCE_IN_PIXELS &&
                Math.Abs(screenUpperRight.Y - screenLowerLeft.Y) < TOLERANCE_IN_PIXELS)
            {
                infoDS.CreateNewItem(selectionCenter);
            }
            else
                infoDS.EditExistingItem(envelope);
        }

        protected override bool IsEnabled()
        {
            // The structure is read once and null-checked before it is indexed, so a missing
            // project structure disables the tool instead of throwing.
            IFogStructure structure = CurrentProjectStructure;
            return base.IsEnabled() && 
                structure != null &&
                structure[StructureConstants.Info.ELEMENT_NAME] != null &&
                Extension.Editor.IsEditingCurrentProject;
        }
        #endregion
	}
}
