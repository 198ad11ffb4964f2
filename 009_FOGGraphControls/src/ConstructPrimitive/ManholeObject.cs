/*
 * Holds a manhole's committed top and bottom levels with their measurement statuses, plus a
 * pending copy of each that edits go to. Setting a committed value also copies it into its pending
 * slot while no edit is open; setting a pending value that differs from the committed one raises
 * the changed flag. AcceptChanges moves pending values into the committed ones, DeclineChanges
 * copies committed values back over the pending ones, and both clear the flag. The element extent
 * unions the known levels, committed and pending, with the structures' vertical extent at FixUpX.
 */
namespace FOG.GraphControls.ConstructPrimitive
{
    #region Using Directives
    using System;

    using ESRI.ArcGIS.Geometry;

    using FOG.GraphControls.CoordinatePrimitive;
    using FOG.Interfaces;
    #endregion Using Directives

    /// <summary>
    /// Implementation of interface IStructure
    /// </summary>
    public class ManholeObject : ConstructObject, IManholeObject
    {
        #region Private fields

        /// <summary>
        /// Committed values, returned by TopLevel, BottomLevel and the two status properties.
        /// </summary>
        private double m_topLevel;
        private double m_bottomLevel;
        private fogMeasurementTypes m_topLevelStatus;
        private fogMeasurementTypes m_bottomLevelStatus;

        /// <summary>
        /// Raised only by the Changed* setters and cleared by AcceptChanges, DeclineChanges or
        /// assigning IsChanged = false; while it is true the committed setters stop overwriting the
        /// pending values below.
        /// </summary>
        private bool m_isChanged;
        /// <summary>
        /// Pending values; equal to the committed ones whenever no edit is open.
        /// </summary>
        private double m_changedTopLevel;
        private double m_changedBottomLevel;
        private fogMeasurementTypes m_changedTopLevelStatus;
        private fogMeasurementTypes m_changedBottomLevelStatus;
        
        #endregion Private fields

        #region Constructors
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="manholeObject"></param>
        public ManholeObject(IManholeObject manholeObject)
            :this()
        {
            // A null source leaves the object as the parameterless constructor built it. Otherwise
            // the copy starts with no open edit, so its pending values equal the source's
            // committed ones; the source's pending edits, FixUpX and AssociatedGeometry are not
            // carried over. Pipes are copied into this manhole's own array, while Structures is
            // assigned the source's array object itself, so both manholes refer to one structures
            // array.
            if (manholeObject != null)
            {
                // Copy data of manahole
                this.Set(manholeObject.OID, manholeObject.ID,
                    manholeObject.GeographicCoordinate, manholeObject.TopLevel, manholeObject.BottomLevel,
                    manholeObject.TopLevelStatus, manholeObject.BottomLevelStatus);

                // Copy pipes array
                this.PipesInManhole.CopyFrom(manholeObject.PipesInManhole);

                // Set structure array
                this.Structures = manholeObject.Structures;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private ManholeObject()
        {
            // Every constructor chains here, so PipesInManhole and Structures start non-null; the
            // pipe array is created with a reference to this manhole.
            this.PipesInManhole = new PipeInManholeArray(this);

            this.Structures = new NetworkStructuresArray();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="oid"></param>
        /// <param name="id"></param>
        /// <param name="geographicCoordinate"></param>
        /// <param name="topLevel"></param>
        /// <param name="bottomLevel"></param>
        /// <param name="topLevelStatus"></param>
        /// <param name="bottomLevelStatus"></param>
        private ManholeObject(int oid, string id,
            IPoint2D geographicCoordinate, double topLevel, double bottomLevel,
                    fogMeasurementTypes topLevelStatus, fogMeasurementTypes bottomLevelStatus)
            : this()
        {
            // Reached from ManholeObject(oid, id) with point (0,0), zero levels and status No for
            // both levels.
            Set(oid, id, geographicCoordinate, topLevel, bottomLevel, topLevelStatus, bottomLevelStatus);
        }

        /// <summary>
        /// Construct a manhole object with given OID and ID
        /// </summary>
        /// <param name="oid"></param>
        /// <param name="id"></param>
        public ManholeObject(int oid, string id)
            : this(oid, id, new Point2D(0, 0), 0, 0, fogMeasurementTypes.No, fogMeasurementTypes.No)
        {
        }

        #endregion Constructors

        #region IStructure Members

        /// <summary>
        /// Manhole identifier as "ObjectID" record in a geodatabase
        /// </summary>
        public int OID { get; set; }

        /// <summary>
        /// geographic coordinates (map projection coordinates)
        /// </summary>
        public IPoint2D GeographicCoordinate { get; set; }

        /// <summary>
        /// Array of structures within manhole
        /// </summary>
        public IFogNetworkPathStructureArray Structures { get; private set; }

        /// <summary>
        /// 
        /// </summary>
        public IGeometry AssociatedGeometry { get; set; }

        /// <summary>
        /// Structure top level (usually above terrain level).
        /// </summary>
        public double TopLevel
        {
            set
            {
                m_topLevel = value;
                // While nothing is pending this keeps ChangedTopLevel equal to TopLevel; during an
                // open edit the pending value is left alone.
                if (!m_isChanged)
                    m_changedTopLevel = m_topLevel;
            }
            get
            {
                return m_topLevel;
            }
        }

        /// <summary>
        /// Structure bottom level (usually below terrain level).
        /// </summary>
        public double BottomLevel
        {
            set
            {
                m_bottomLevel = value;
                // Same mirroring rule as TopLevel, for the bottom level.
                if (!m_isChanged)
                    m_changedBottomLevel = m_bottomLevel;
            }
            get
            {
                return m_bottomLevel;
            }
        }

        /// <summary>
        /// Mark how TopLevel is measured
        /// </summary>
        public fogMeasurementTypes TopLevelStatus
        {
            set
            {
                m_topLevelStatus = value;
                if (!m_isChanged)
                    m_changedTopLevelStatus = m_topLevelStatus;
            }
            get
            {
                return m_topLevelStatus;
            }
        }

        /// <summary>
        /// Mark how BottomLevel is measured 
        /// </summary>
        public fogMeasurementTypes BottomLevelStatus
        {
            set
            {
                m_bottomLevelStatus = value;
                // Same mirroring rule, for the bottom status.
                if (!m_isChanged)
                    m_changedBottomLevelStatus = m_bottomLevelStatus;
            }
            get
            {
                return m_bottomLevelStatus;
            }
        }
        
        #endregion IManholeObject Members

        #region Additional IManholeObject members introduced

        /// <summary>
        /// 2-d array of pipes within manhole
        /// </summary>
        public IPipeInManholeArray PipesInManhole { get; private set; }

        /// <summary>
        /// Calculation property
        /// </summary>
        public double FixUpX 
        { 
            get;
            set;
        }
        
        #endregion Additional IManholeObject members introduced

        #region Implementation of INonVisual

        /// <summary>
        /// 
        /// </summary>
        public bool IsChanged
        {
            get 
            { 
                return m_isChanged; 
            }
            set 
            {
                // Only false has an effect, discarding pending values as DeclineChanges does;
                // assigning true is ignored, since the flag is raised only by the Changed*
                // setters.
                if (!value)
                {
                    SetDefaultChanges();
                    m_isChanged = false;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public double ChangedTopLevel
        {
            get
            {
                return m_changedTopLevel;
            }
            set
            {
                // A value equal to the committed one is taken but does not flag a change. Setting
                // it back after an edit does not clear the flag.
                m_changedTopLevel = value;
                // Exact != comparison, so 100.0 against 100.0000001 counts as a change.
                if (m_topLevel != value)
                {
                    m_isChanged = true;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public double ChangedBottomLevel
        {
            get
            {
                return m_changedBottomLevel;
            }
            set
            {
                m_changedBottomLevel = value;
                if (m_bottomLevel != value)
                {
                    m_isChanged = true;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public fogMeasurementTypes ChangedTopLevelStatus
        {
            get
            {
                return m_changedTopLevelStatus;
            }
            set
            {
                m_changedTopLevelStatus = value;
                // A change of status alone, for example from No to a measured status with the same
                // level, flags an edit.
                if (m_topLevelStatus != value)
                {
                    m_isChanged = true;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public fogMeasurementTypes ChangedBottomLevelStatus
        {
            get
            {
                return m_changedBottomLevelStatus;
            }
            set
            {
                m_changedBottomLevelStatus = value;
                if (m_bottomLevelStatus != value)
                {
                    m_isChanged = true;
                }
            }
        }
        
        #endregion Implementation of INonVisual

        #region Additional IManholeObject Properties

        /// <summary>
        /// 
        /// </summary>
        public void RallbackTopLevel()
        {
            // Resets only the pending top level and status; m_isChanged is left as it was, so
            // IsChanged can stay true after both sides match again.
            m_changedTopLevel = m_topLevel;
            m_changedTopLevelStatus = m_topLevelStatus;
        }

        /// <summary>
        /// 
        /// </summary>
        public void RallbackBottomLevel()
        {
            // Same as RallbackTopLevel, for the bottom level and status.
            m_changedBottomLevel = m_bottomLevel;
            m_changedBottomLevelStatus = m_bottomLevelStatus;
        }
        #endregion Additional IManholeObject Properties

        #region Introduced methods
        
        /// <summary>
        /// 
        /// </summary>
        private void SetDefaultChanges()
        {
            // Discard direction, committed to pending, used by DeclineChanges and by IsChanged =
            // false.
            m_changedTopLevel = m_topLevel;
            m_changedBottomLevel = m_bottomLevel;

            m_changedTopLevelStatus = m_topLevelStatus;
            m_changedBottomLevelStatus = m_bottomLevelStatus;
        }

        /// <summary>
        /// 
        /// </summary>
        private void SetNewChanges()
        {
            // Commit direction, pending to committed, used only by AcceptChanges.
            m_topLevel = m_changedTopLevel;
            m_bottomLevel = m_changedBottomLevel;

            m_topLevelStatus = m_changedTopLevelStatus;
            m_bottomLevelStatus = m_changedBottomLevelStatus;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool AcceptChanges()
        {
            try
            {
                // Returns false when nothing is pending, so a caller cannot tell nothing-to-do
                // from a failure; the arrays call it only on changed manholes.
                if (m_isChanged)
                {
                    SetNewChanges();
                    m_isChanged = false;
                }
                else
                    return false;
            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool DeclineChanges()
        {
            try
            {
                // Unlike AcceptChanges, this succeeds even when nothing is pending.
                SetDefaultChanges();
                m_isChanged = false;
            }
            catch { return false; }
            return true;
        }
        
        #endregion Introduced methods

        #region Additional INonVisual Properties
        /// <summary>
        /// 
        /// </summary>
        public double TopLevelMax
        {
            get
            {
                // Status No means the level is unknown, so the envelope's upper bound stands in
                // whatever TopLevel holds.
                if (TopLevelStatus == fogMeasurementTypes.No)
                    return MaxEnvelope.MaxY;
                else
                    return TopLevel;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public double BottomLevelMin
        {
            get
            {
                if (BottomLevelStatus == fogMeasurementTypes.No)
                    return MaxEnvelope.MinY;
                else
                    return BottomLevel;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public double ChangedTopLevelMax
        {
            get
            {
                // Judged by the pending status, so a pending switch to No makes this return
                // MaxEnvelope.MaxY while TopLevelMax may still return a measured level.
                if (ChangedTopLevelStatus == fogMeasurementTypes.No)
                    return MaxEnvelope.MaxY;
                else
                    return ChangedTopLevel;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public double ChangedBottomLevelMin
        {
            get
            {
                if (ChangedBottomLevelStatus == fogMeasurementTypes.No)
                    return MaxEnvelope.MinY;
                else
                    return ChangedBottomLevel;
            }
        }
        #endregion Additional INonVisual Properties

        #region Introduced methods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="oid"></param>
        /// <param name="id"></param>
        /// <param name="geographicCoordinate"></param>
        /// <param name="topLevel"></param>
        /// <param name="bottomLevel"></param>
        /// <param name="topLevelStatus"></param>
        /// <param name="bottomLevelStatus"></param>
        public void Set(int oid, string id, IPoint2D geographicCoordinate, double topLevel, double bottomLevel,
                                            fogMeasurementTypes topLevelStatus, fogMeasurementTypes bottomLevelStatus)
        {
            OID = oid;
            GeographicCoordinate = geographicCoordinate;
            // Goes through the property setters, so the pending copies follow only when no edit is
            // open.
            this.Set(id, topLevel, bottomLevel, topLevelStatus, bottomLevelStatus);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <param name="topLevel"></param>
        /// <param name="bottomLevel"></param>
        /// <param name="topLevelStatus"></param>
        /// <param name="bottomLevelStatus"></param>
        public void Set(string id, double topLevel, double bottomLevel,
                                fogMeasurementTypes topLevelStatus, fogMeasurementTypes bottomLevelStatus)
        {
            // On a manhole with an open edit this replaces the committed values but keeps the
            // pending ones, so IsChanged stays true and AcceptChanges would still apply the
            // earlier edit.
            ID = id;
            TopLevel = topLevel;
            BottomLevel = bottomLevel;
            TopLevelStatus = topLevelStatus;
            BottomLevelStatus = bottomLevelStatus;
        }
        #endregion Introduced methods

        #region Implementation of IFogNetworkElementExtent

        /// <summary>
        /// Spatial data about X-extent of element. Defined on manhole Height.
        /// </summary>
        /// <returns></returns>
        public override IDomain2D GetElementExtent()
        {
            IDomain2D extent = null;
            // Levels with status No are left out. Committed top 100 and bottom 95 with a pending
            // top of 102 give a vertical range from 95 to 102 at FixUpX.
            try
            {
                // dimensions of the structure
                if (TopLevelStatus != fogMeasurementTypes.No)
                    extent = new Domain2D(FixUpX, TopLevel, 0, 0);
                if (BottomLevelStatus != fogMeasurementTypes.No)
                {
                    if (extent != null)
                        extent.UnionWith(FixUpX, BottomLevel);
                    else
                        extent = new Domain2D(FixUpX, BottomLevel, 0, 0);
                }
                // dimensions of the structure changes
                if (IsChanged)
                {
                    // Pending levels are added only while an edit is open; otherwise they equal
                    // the committed ones.
                    if (ChangedTopLevelStatus != fogMeasurementTypes.No)
                    {
                        if (extent != null)
                            extent.UnionWith(FixUpX, ChangedTopLevel);
                        else
                            extent = new Domain2D(FixUpX, ChangedTopLevel, 0, 0);
                    }
                    if (ChangedBottomLevelStatus != fogMeasurementTypes.No)
                    {
                        if (extent != null)
                            extent.UnionWith(FixUpX, ChangedBottomLevel);
                        else
                            extent = new Domain2D(FixUpX, ChangedBottomLevel, 0, 0);
                    }
                }

                // If no level was known, extent is still null here; the call then leaves it null
                // or fails inside, and the catch returns null, so such a manhole has no extent.
                AddStructureSpecificVerticalExtent(extent);
                return extent;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="elementExtent"></param>
        private void AddStructureSpecificVerticalExtent(IDomain2D elementExtent)
        {
            if (Structures != null)
            {
                // If Structures does not implement IStructureArray, the cast throws and the catch
                // in GetElementExtent returns null.
                IDomain1D structureVerticalExtent = ((IStructureArray)Structures).GetElementVerticalExtent();
                if (structureVerticalExtent != null)
                {
                    // The one-dimensional extent's MinX and MaxX are taken as heights and added at
                    // FixUpX.
                    elementExtent.UnionWith(FixUpX, structureVerticalExtent.MinX);
                    elementExtent.UnionWith(FixUpX, structureVerticalExtent.MaxX);
                }
            }
        }

        /// <summary>
        /// Compute X-distance between crossing point and structure
        /// </summary>
        /// <param name="point2D"></param>
        /// <returns></returns>
        public override double GetDistance(IPoint2D point2D)
        {
            try
            {
                // A null point throws inside the try and yields double.MaxValue, larger than any
                // real distance.
                return System.Math.Abs(FixUpX - point2D.X);
            }
            catch (Exception)
            {
                return double.MaxValue;
            }
        }

        /// <summary>
        /// Compute X-distance between crossing point and structure. If structure X is inside domain then 0 else minimal value.
        /// </summary>
        /// <param name="domain2D"></param>
        /// <returns></returns>
        public override double GetDistance(IDomain2D domain2D)
        {
            if (domain2D != null)
            {
                // Probed at the domain's own MiddleY. A domain spanning X 10 to 20 with FixUpX 25
                // is not contained and gives min(15, 5) = 5.
                if (domain2D.Contains(FixUpX, domain2D.MiddleY))
                    return 0;
                else
                    return System.Math.Min(System.Math.Abs(FixUpX - domain2D.MinX), System.Math.Abs(FixUpX - domain2D.MaxX));
            }
            // A null domain yields double.MaxValue.
            return double.MaxValue;
        }

        #endregion Implementation of IFogNetworkElementExtent
    }
}
