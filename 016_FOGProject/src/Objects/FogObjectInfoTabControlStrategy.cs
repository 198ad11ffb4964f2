using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using FOG.GeometricPrimitives;
using FOG.Project.Forms;
using FOG.Common.Forecasting;
using FOG.Common.Contracts;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using FOG.Interfaces;
using FOG.Common;
using FOG.GenericIterators;
using FOG.Common.GUI;
using FOG.Common.Context;
using FOGInterfaces.Project;
using FOG.Common.Commands;


namespace FOG.Project.Objects
{
    /// <summary>
    /// Declares no members and no behaviour of its own.
    /// </summary>
    internal class FogObjectInfoTabControlStrategy
    {
    }
}
