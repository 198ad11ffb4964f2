/*
 * Holds a single settable Windows Forms control reference and has no other state or behavior.
 */
namespace FOG.Project.Objects
{
    using System.Windows.Forms;
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.Objects;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Geodatabase;

    public class FogDeleteControlStrategy
    {
        public Control Control { get; set; }
    }
}
