namespace FOG.Project.Objects
{
    using System.Windows.Forms;
    using FOG.Common;
    using FOG.Common.Contracts;
    using FOG.GenericIterators;
    using FOG.GeometricPrimitives;
    using FOG.Interfaces;
    using FOG.Project.Properties;
    using ESRI.ArcGIS.Display;
    using ESRI.ArcGIS.Geodatabase;
    using FOGInterfaces.Project;

    /// <summary>
    /// Declares no members.
    /// </summary>
    internal class FogObjectInfoTabControlConstructor
    {
    }
}
