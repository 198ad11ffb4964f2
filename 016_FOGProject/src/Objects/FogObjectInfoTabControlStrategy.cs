/*
 * Declares an internal class with no members, holding no state or behavior.
 */
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using FOG.Interfaces;
using FOG.Common;


namespace FOG.Project.Objects
{
    internal class FogObjectInfoTabControlStrategy
    {
    }
}
