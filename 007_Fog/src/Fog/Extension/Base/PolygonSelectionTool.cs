/*
 * Defines a COM-visible selection tool that selects by drawn polygon. It takes the drag handling
 * and layer selection from BaseSelectionTool and only sets the cursor, bitmap, caption and command
 * name. In OnCreated it adds a polygon selection helper built from the application and the tool.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Interfaces;
using FOG.Extension.Properties;

namespace FOG.Extension.Base
{
    [ProgId("FOG.Extension.Base.PolygonSelectionTool")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("8C378CA2-F65B-4d76-B9EA-1E155CC342AF")]
    public sealed class PolygonSelectionTool : BaseSelectionTool
    {
        public PolygonSelectionTool()
        {
            base.CurrentCursor = Cursors.Cross;
            
            // The bitmap resource path is given by full name.
            base.BitmapName = "FOG.Extension.Selection.res.PolygonSelectionTool.bmp";
            
            base.ResetCategory();
            
            ResetCaptionMessageTooltip();
            
            m_commandName = "FOGDesign_PolygonSelectionTool";
        }
        public override void ResetCaptionMessageTooltip()
        {
            base.SetCaptionMessageTooltip(ProjectTypes.Standard, new string[] { Resources.POLYGON_SELECTION_TOOL });
        }
        /// <summary>
        /// base.OnCreated runs before base.Context.MxApplication is read, so the base setup is done
        /// before the helper is built from it.
        /// </summary>
        protected override void OnCreated()
        {
            base.OnCreated();
            // The helper is given this tool as well as the application.
            m_mapSelection = new FogMapSimpleSelectionByPolygon(base.Context.MxApplication, this);
        }
    }
}
