/*
 * Defines a callback type that takes the name of one object to flash.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Construction.Merge
{
    public delegate void FlashFeatureFunc( IFOGObjectName objName );
}
