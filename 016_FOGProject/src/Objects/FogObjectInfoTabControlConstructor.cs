/*
 * Declares an internal class with no members, so it carries no state or behavior of its own.
 */
namespace FOG.Project.Objects
{
    using System.Windows.Forms;
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.Properties;
    using ESRI.ArcGIS.Display;
    using ESRI.ArcGIS.Geodatabase;

    internal class FogObjectInfoTabControlConstructor
    {
    }
}
