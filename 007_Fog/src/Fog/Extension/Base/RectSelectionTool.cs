/*
 * Defines a COM-visible selection tool that selects by dragged rectangle. It takes the drag
 * handling and layer selection from BaseSelectionTool and only sets the cursor, bitmap, caption
 * and command name. In OnCreated it builds a rectangle selection helper.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Interfaces;
using FOG.Extension.Properties;

namespace FOG.Extension.Base
{
    [Guid("405670C3-12F1-4fc0-A56F-8061717D62A4")]
    [ComVisible(true)]
    [ProgId("FOG.Extension.Base.RectSelectionTool")]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class RectSelectionTool : BaseSelectionTool
    {
        public RectSelectionTool()
        {
            // The same cross cursor as the polygon tool.
            base.CurrentCursor = Cursors.Cross;

            base.BitmapName = "FOG.Extension.Selection.res.RectSelectionTool.bmp";

            base.ResetCategory();

            ResetCaptionMessageTooltip();

            m_commandName = "FOGDesign_RectSelectionTool";
        }
        public override void ResetCaptionMessageTooltip()
        {
            base.SetCaptionMessageTooltip(ProjectTypes.Standard, new string[] { Resources.RECT_SELECTION_TOOL });
        }
        /// <summary>
        /// base.OnCreated is called before Context.MxApplication is read to build the helper.
        /// </summary>
        protected override void OnCreated()
        {
            base.OnCreated();
            // The same pattern as the polygon tool, with a rectangle helper in place of the
            // polygon one.
            m_mapSelection = new FogMapSimpleSelectionByRectangle(base.Context.MxApplication, this);
        }
    }
}
