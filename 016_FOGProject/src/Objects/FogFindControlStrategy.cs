/*
 * Pairs a named strategy with a group name and a Windows Forms control. Both are set by the
 * constructor and can still be reassigned afterwards; the class adds no behavior of its own.
 */
namespace FOG.Project.Objects
{
    using System.Windows.Forms;
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.Objects;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Geodatabase;

    public class FogFindControlStrategy : FogNamedControlStrategy
    {
        public FogFindControlStrategy(string name, string groupName, Control control)
            : base(name)
        {
            GroupName = groupName;
            Control = control;
        }
        public string GroupName { get; set; }

        public Control Control { get; set; }
    }
}
