/*
 * Wraps another runoff area description and forwards every member to it, so subclasses can add
 * their own members while all reads and writes still reach the wrapped object.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;

namespace FOG.Project.Catchment
{
    /// <summary>
    /// The decorator pattern for catchment or connection point.
    /// </summary>
    public abstract class RunoffAreaDescriptionDecorator : IRunoffAreaDescription
    {
        /// <summary>
        /// The wrapped description must be set before any other member is used, since each one
        /// reads through it without a null check.
        /// </summary>
        public IRunoffAreaDescription Area { get; set; }

        #region IRunoffAreaDescription Members
        public IFogRunoffAreaAssignment Assignment
        {
            get { return Area.Assignment; }
        }

        public string ElementName
        {
            get { return Area.ElementName; }
            // Writes go straight to the wrapped object, so a change made here is seen by any other
            // code holding that same object.
            set { Area.ElementName = value; }
        }

        public IGeometry GeometryForConnectionPoint
        {
            get { return Area.GeometryForConnectionPoint; }
            set { Area.GeometryForConnectionPoint = value; }
        }

        public void GetAdditionalValuesFromRowBuffer(IRowBuffer rowBuffer, IFogElement areaElement)
        {
            Area.GetAdditionalValuesFromRowBuffer(rowBuffer, areaElement);
        }

        /// <summary>
        /// Return the catchName the catchmentDescription
        /// The CatchName field should be filled up before this method is called
        /// </summary>
        public string ID
        {
            // ID has no setter here, so the identifier can only be changed through the wrapped
            // description.
            get { return Area.ID; }
        }

        public int OID
        {
            get { return Area.OID; }
            set { Area.OID = value; }
        }

        public IRunoffAreaDescription ParentArea
        {
            get { return Area.ParentArea; }
            set { Area.ParentArea = value; }
        }

        public bool Selected
        {
            get { return Area.Selected; }
            set { Area.Selected = value; }
        }

        public IFogRow Row
        {
            get { return Area.Row; }
        }
        #endregion
    }
}
