/*
 * Toolbar command that, when clicked, creates a FeatureClassToXmlExporter and calls its Export.
 * Its caption is a literal string rather than a resource. Exceptions from Export are not caught in
 * this class and pass out of OnClicked to its caller.
 */
using System;
using System.Windows.Forms;
using CalveNia.HE7Flooding2D.Properties;
using FOG.Common;
using FOG.Common.Utils;
using CalveNia.HE7Flooding2D.MapTools;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.ADF.CATIDs;
using System.Runtime.InteropServices;
using CalveNia.HE7Flooding2D.XMLSerialization;

namespace CalveNia.HE7Flooding2D.Toolbar.Tools
{
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CalveNia.HE7Flooding2D.Toolbar.Tools.FeatureClassToXmlExportCommand")]
    [Guid("9d3e3e6a-b109-4d49-bf5a-fd5c32701039")]
    public sealed class FeatureClassToXmlExportCommand : FOGMxCommand
    {
        public FeatureClassToXmlExportCommand()
        {
            BitmapName = "CalveNia.HE7Flooding2D.Toolbar.Model.DefineModelBoundaryCommand.bmp";

            ResetCategory();
            this.ResetCaptionMessageTooltip();
            m_commandName = "Tools_FeatureClassToXmlExportCommand";
        }
                             

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(FOG.Interfaces.ProjectTypes.Invalid, "Feature Class Xml Export");
        }

        protected override void OnClicked()
        {
            // A new exporter is made on each click, so nothing is kept between exports.
            FeatureClassToXmlExporter exporter = new FeatureClassToXmlExporter();

            exporter.Export();
        }
    }

}
