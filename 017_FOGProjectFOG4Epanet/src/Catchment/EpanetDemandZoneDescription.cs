/*
 * Describes a demand zone as a catchment area that starts with a single-connection assignment
 * built from the zone id, and exposes that assignment through the single-connection runoff area
 * interface.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using FOG.Project.Catchment;

namespace FOG.Project.FOG4Epanet.Catchment
{
    /// <summary>
    /// Catchment derived class description
    /// </summary>
    internal sealed class EpanetDemandZoneDescription : FogCatchmentDescription
    {
        #region Construction/Destruction
        public EpanetDemandZoneDescription(int oid, string id, IGeometry geometryForConnectionPoint)
            : base(oid, id, geometryForConnectionPoint)
        {
            base.Assignment = new FogSingleConnectionAreaAssignment(id);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the assignment info.
        /// </summary>
        /// <value>The assignment info.</value>
        new public IFogSingleConnectionRunoffAreaAssignment Assignment
        {
            // The as cast returns null, not an exception, when the stored assignment does not
            // implement IFogSingleConnectionRunoffAreaAssignment, for example one set through the
            // base property.
            get { return base.Assignment as IFogSingleConnectionRunoffAreaAssignment; }
            set { base.Assignment = value; }
        }
        #endregion
    }
}
