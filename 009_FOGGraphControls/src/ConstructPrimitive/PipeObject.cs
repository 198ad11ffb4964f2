/*
 * Holds one pipe's attributes and keeps two copies of its height, end levels and level statuses:
 * committed values, plus pending values that a user edit can change. While no edit is flagged,
 * setting a committed property also copies it into its pending field. Setting a pending property
 * that differs from its committed value raises IsChanged. AcceptChanges commits the pending values
 * and DeclineChanges discards them. Levels are turned into top and bottom elevations according to
 * AssignmentType. Extent and distance are worked out on a horizontal axis that starts at FixUpX
 * and runs for Length.
 */
using System;
using System.Linq;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.Interfaces;

namespace FOG.GraphControls.ConstructPrimitive
{
    public class PipeObject : ConstructObject, IPipeObject
    {
        /// <summary>
        /// Copies identity, dimensions, committed levels, statuses, assignment type and angles from
        /// another pipe through the private constructor, so pending values start equal to them and
        /// IsChanged is false. Slope, Type, AssociatedGeometry,
        /// IsPipeDigitizedAgainstLogicalDirection and FixUpX are not copied.
        /// </summary>
        public PipeObject(IPipeObject pipe)
            : this(pipe.OID, pipe.ID, pipe.FromManholeID, pipe.ToManholeID, pipe.Length, pipe.Height, pipe.Roughness,
                   pipe.FromLevel, pipe.ToLevel, pipe.FromLevelStatus, pipe.ToLevelStatus, pipe.AssignmentType, pipe.FromGeometryAngle, pipe.ToGeometryAngle)
        {
            // Replaces the empty structure array that the chained constructor created, so this
            // pipe and the source refer to the same structures object.
            Structures = pipe.Structures;
        }

        /// <summary>
        /// Assigns through the public setters; since m_isChanged is still false, each tracked
        /// setter also copies its value into the pending field.
        /// </summary>
        private PipeObject(int oid, string id, string fromManholeID, string toManholeID, double length, double height, double roughness, 
                           double fromLevel, double toLevel, fogMeasurementTypes fromLevelStatus, fogMeasurementTypes toLevelStatus, PipeLevelLocationType assignmentType, double fromAngle, double toAngle)
        {
            OID = oid;
            ID = id;
            Length = length;
            Height = height;
            Roughness = roughness;
            FromLevel = fromLevel;
            ToLevel = toLevel;
            FromManholeID = fromManholeID;
            ToManholeID = toManholeID;
            FromLevelStatus = fromLevelStatus;
            ToLevelStatus = toLevelStatus;
            IsReverseOrientation = false;
            AssignmentType = assignmentType;
            FromGeometryAngle = fromAngle;
            ToGeometryAngle = toAngle;

            Structures = new NetworkStructuresArray();
            // Runs after every assignment, so all pending values match the committed ones when
            // construction ends.
            SetDefaultChanges();
        }

        #region .Ctor

        /// <summary>
        /// Both ends default to level 0 with Surface status, so the level getters fall back to
        /// MaxEnvelope.MinY until real levels are set.
        /// </summary>
        private PipeObject(int oid, string id, string fromManholeID, string toManholeID, double length, double height, double roughness,
                           PipeLevelLocationType assignmentType)
            : this(oid, id, fromManholeID, toManholeID, length, height, roughness, 0, 0,
                                                             fogMeasurementTypes.Surface, fogMeasurementTypes.Surface, assignmentType, 0, 0)
        { }

        /// <summary>
        /// Minimal pipe: empty manhole ids, zero length, height and roughness, and middle
        /// assignment.
        /// </summary>
        public PipeObject(int oid, string id)
            : this(oid, id, string.Empty, string.Empty, 0, 0, 0, PipeLevelLocationType.Middle)
        { }

        #endregion

        #region Fields

        /// <summary>
        /// Committed value; m_heightChanged below holds its pending edit, and the same pairing
        /// applies to the other tracked fields.
        /// </summary>
        private double m_height;

        private double m_fromLevel;

        private fogMeasurementTypes m_fromLevelStatus;

        private double m_toLevel;

        private fogMeasurementTypes m_toLevelStatus;

        /// <summary>
        /// Raised by any pending setter given a value that differs from its committed one; cleared
        /// only by AcceptChanges, DeclineChanges or assigning false to IsChanged.
        /// </summary>
        private bool m_isChanged;

        /// <summary>
        /// Pending values; they track the committed ones whenever m_isChanged is false.
        /// </summary>
        private double m_heightChanged;

        private double m_fromLevelChanged;

        private fogMeasurementTypes m_fromLevelStatusChanged;

        private double m_toLevelChanged;

        private fogMeasurementTypes m_toLevelStatusChanged;

        #endregion

        #region Props(IPipeObject)
        public int OID { get; set; }

        public double Length { get; set; }

        public double Height
        {
            get { return m_height; }

            set
            {
                m_height = value;
                // While no edit is pending, the pending copy follows the committed value. Once an
                // edit is pending, only the committed value changes and the edit is kept.
                if (!m_isChanged)
                    m_heightChanged = m_height;
            }
        }

        public double Roughness { get; set; }

        /// <summary>
        /// Gets or sets from level.
        /// </summary>
        /// <value>From level.</value>
        public double FromLevel
        {
            get { return m_fromLevel; }

            set
            {
                m_fromLevel = value;
                // Same copying rule as Height.
                if (!m_isChanged)
                    m_fromLevelChanged = m_fromLevel;
            }
        }

        public double FromGeometryAngle { get; set; }

        /// <summary>
        /// Gets or sets from level status.
        /// </summary>
        /// <value>From level status.</value>
        public fogMeasurementTypes FromLevelStatus
        {
            get { return m_fromLevelStatus; }

            set
            {
                m_fromLevelStatus = value;
                if (!m_isChanged)
                    m_fromLevelStatusChanged = m_fromLevelStatus;
            }
        }

        public double ToLevel
        {
            get { return m_toLevel; }

            set
            {
                m_toLevel = value;
                if (!m_isChanged)
                    m_toLevelChanged = m_toLevel;
            }
        }

        public double ToGeometryAngle { get; set; }

        public fogMeasurementTypes ToLevelStatus
        {
            get { return m_toLevelStatus; }

            set
            {
                m_toLevelStatus = value;
                if (!m_isChanged)
                    m_toLevelStatusChanged = m_toLevelStatus;
            }
        }

        public double? Slope { get; set; }

        public string Type { get; set; }

        public PipeLevelLocationType AssignmentType { get; set; }

        public string FromManholeID { get; set; }

        public string ToManholeID { get; set; }

        /// <summary>
        /// Gets or sets the structures.
        /// </summary>
        /// <value>The structures.</value>
        public IFogNetworkPathStructureArray Structures { get; private set; }

        public IGeometry AssociatedGeometry { get; set; }

        public bool IsPipeDigitizedAgainstLogicalDirection { get; set; }

        #endregion

        #region Props(INetworkPipe)

        /// <summary>
        /// Starts false and is toggled only by InvertOrientation.
        /// </summary>
        public bool IsReverseOrientation { get; private set; }

        public bool IsChanged
        {
            get { return m_isChanged; }

            set
            {
                // Assigning true does nothing, because only the pending setters raise the flag.
                // Assigning false discards pending edits the same way DeclineChanges does.
                if (value == false)
                {
                    SetDefaultChanges();
                    m_isChanged = false;
                }
            }
        }

        /// <summary>
        /// Assigning a value equal to the committed height replaces an earlier pending height but
        /// does not reset IsChanged.
        /// </summary>
        public double HeightChanged
        {
            get { return m_heightChanged; }

            set
            {
                m_heightChanged = value;
                // Uses exact floating-point comparison, so any difference from the committed
                // height, however small, raises the flag.
                if (m_height != value)
                {
                    m_isChanged = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets from level.
        /// </summary>
        /// <value>From level.</value>
        public double FromLevelChanged
        {
            get { return m_fromLevelChanged; }

            set
            {
                // The comparison is against the committed level, not the current pending one. So
                // restoring the original value after an edit leaves the flag in place.
                m_fromLevelChanged = value;
                if (m_fromLevel != value)
                {
                    m_isChanged = true;
                }
            }
        }
        /// <summary>
        /// Gets or sets from level status.
        /// </summary>
        /// <value>From level status.</value>
        public fogMeasurementTypes FromLevelStatusChanged
        {
            get { return m_fromLevelStatusChanged; }

            set
            {
                m_fromLevelStatusChanged = value;
                // Statuses follow the same rule as the levels: any difference from the committed
                // status marks the pipe as changed.
                if (m_fromLevelStatus != value)
                {
                    m_isChanged = true;
                }
            }
        }

        public double ToLevelChanged
        {
            get { return m_toLevelChanged; }

            set
            {
                m_toLevelChanged = value;
                if (m_toLevel != value)
                {
                    m_isChanged = true;
                }
            }
        }

        public fogMeasurementTypes ToLevelStatusChanged
        {
            get { return m_toLevelStatusChanged; }

            set
            {
                m_toLevelStatusChanged = value;
                if (m_toLevelStatus != value)
                {
                    m_isChanged = true;
                }
            }
        }

        /// <summary>
        /// Rollbacks to level.
        /// </summary>
        public void RallbackToLevel()
        {
            // Drops only the pending edit for the to end. m_isChanged keeps its value, so
            // IsChanged can stay true even when no pending value still differs.
            m_toLevelChanged = m_toLevel;
            m_toLevelStatusChanged = m_toLevelStatus;
        }

        /// <summary>
        /// Rollbacks from level.
        /// </summary>
        public void RallbackFromLevel()
        {
            // Same as RallbackToLevel, for the from end.
            m_fromLevelChanged = m_fromLevel;
            m_fromLevelStatusChanged = m_fromLevelStatus;
        }

        /// <summary>
        /// Copies committed values into pending ones; used by the constructor, DeclineChanges and
        /// IsChanged = false.
        /// </summary>
        private void SetDefaultChanges()
        {
            m_heightChanged = m_height;
            m_fromLevelChanged = m_fromLevel;
            m_fromLevelStatusChanged = m_fromLevelStatus;
            m_toLevelChanged = m_toLevel;
            m_toLevelStatusChanged = m_toLevelStatus;
        }

        /// <summary>
        /// Reverse of SetDefaultChanges: commits the pending values. It is called only from
        /// AcceptChanges.
        /// </summary>
        private void SetNewChanges()
        {
            m_height = m_heightChanged;
            m_fromLevel = m_fromLevelChanged;
            m_fromLevelStatus = m_fromLevelStatusChanged;
            m_toLevel = m_toLevelChanged;
            m_toLevelStatus = m_toLevelStatusChanged;
        }

        public bool AcceptChanges()
        {
            // When no edit was flagged it commits nothing and returns false, so the result tells
            // the caller whether committed values changed.
            if (m_isChanged)
            {
                SetNewChanges();
                m_isChanged = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cancel the pipe changes.
        /// </summary>
        public bool DeclineChanges()
        {
            // Always returns true, even when nothing was pending.
            SetDefaultChanges();
            m_isChanged = false;
            return true;
        }

        #endregion

        /// <summary>
        /// Окончательная координата по оси Х
        /// </summary>
        public double FixUpX { get; set; }

        /// <summary>
        /// Итоговая координата по оси Х
        /// </summary>
        public double FixUpNextX
        {
            get
            {
                // End x of the pipe on the horizontal axis: start plus length, e.g. FixUpX 10 and
                // Length 5 give 15.
                return FixUpX + Length;
            }
        }

        /// <summary>
        /// Дельта между верхней гранью трубы и отметкой
        /// </summary>
        public double DeltaTop
        {
            // Offset from the stored level up to the pipe's top edge: 0 for a bottom assignment,
            // Height/2 for middle, and Height for any other assignment type. For example, Height
            // 0.4 with Middle gives 0.2.
            get { return AssignmentType == PipeLevelLocationType.Bottom ? 0 : (AssignmentType == PipeLevelLocationType.Middle ? Height / 2 : Height); }
        }

        /// <summary>
        /// Дельта между нижней гранью трубы и отметкой
        /// </summary>
        public double DeltaBottom
        {
            // Offset down to the bottom edge, always equal to DeltaTop minus Height. With Height
            // 0.4 and Middle it is -0.2, so a level of 10 gives a top of 10.2 and a bottom of 9.8.
            get { return AssignmentType == PipeLevelLocationType.Bottom ? -Height : (AssignmentType == PipeLevelLocationType.Middle ? -Height / 2 : 0); }
        }

        /// <summary>
        /// Получить из уровня отметки трубы
        /// </summary>
        public double FromLevelTop
        {
            get
            {
                // A Surface status ignores FromLevel and sets the pipe bottom at MaxEnvelope.MinY,
                // so the top is that value plus Height.
                if (FromLevelStatus == fogMeasurementTypes.Surface)
                    return MaxEnvelope.MinY + Height;
                else
                    return FromLevel + DeltaTop;
            }
            set
            {
                // The setter ignores the status and derives the level from the given top through
                // the FromLevel setter. For example, a top of 10.2 with Middle and Height 0.4
                // stores 10.
                FromLevel = value - DeltaTop;
            }
        }

        /// <summary>
        /// Получить из уровня отметки дна трубы
        /// </summary>
        public double FromLevelBottom
        {
            get
            {
                if (FromLevelStatus == fogMeasurementTypes.Surface)
                    return MaxEnvelope.MinY;
                else
                    return FromLevel + DeltaBottom;
            }
            set
            {
                // For example, a bottom of 9.8 with Middle and Height 0.4 stores FromLevel 10.
                FromLevel = value - DeltaBottom;
            }
        }

        /// <summary>
        /// Получить в уровне отметки трубы
        /// </summary>
        public double ToLevelTop
        {
            get
            {
                // Same Surface fallback as FromLevelTop, applied to the to end.
                if (ToLevelStatus == fogMeasurementTypes.Surface)
                    return MaxEnvelope.MinY + Height;
                else
                    return ToLevel + DeltaTop;
            }
            set
            {
                ToLevel = value - DeltaTop;
            }
        }

        /// <summary>
        /// Получить в уровне отметки дна трубы
        /// </summary>
        public double ToLevelBottom
        {
            get
            {
                if (ToLevelStatus == fogMeasurementTypes.Surface)
                    return MaxEnvelope.MinY;
                else
                    return ToLevel + DeltaBottom;
            }
            set
            {
                ToLevel = value - DeltaBottom;
            }
        }       
        
        
        
        /// <summary>
        /// Дельта между верхней гранью трубы и отметкой
        /// </summary>
        public double DeltaTopChanged
        {
            // Same as DeltaTop but based on the pending height, so a pending height edit moves the
            // pending top and bottom before it is accepted.
            get { return AssignmentType == PipeLevelLocationType.Bottom ? 0 : (AssignmentType == PipeLevelLocationType.Middle ? HeightChanged / 2 : HeightChanged); }
        }

        /// <summary>
        /// Дельта между нижней гранью трубы и отметкой
        /// </summary>
        public double DeltaBottomChanged
        {
            get { return AssignmentType == PipeLevelLocationType.Bottom ? -HeightChanged : (AssignmentType == PipeLevelLocationType.Middle ? -HeightChanged / 2 : 0); }
        }

        /// <summary>
        /// Получить из уровня отметки трубы
        /// </summary>
        public double FromLevelTopChanged
        {
            get
            {
                // Reads only pending status, level and height; the Surface fallback also uses the
                // pending height.
                if (FromLevelStatusChanged == fogMeasurementTypes.Surface)
                    return MaxEnvelope.MinY + HeightChanged;
                else
                    return FromLevelChanged + DeltaTopChanged;
            }
            set
            {
                // Writes through FromLevelChanged, so a derived level that differs from the
                // committed FromLevel raises IsChanged.
                FromLevelChanged = value - DeltaTopChanged;
            }
        }

        /// <summary>
        /// Получить из уровня отметки дна трубы
        /// </summary>
        public double FromLevelBottomChanged
        {
            get
            {
                if (FromLevelStatusChanged == fogMeasurementTypes.Surface)
                    return MaxEnvelope.MinY;
                else
                    return FromLevelChanged + DeltaBottomChanged;
            }
            set
            {
                FromLevelChanged = value - DeltaBottomChanged;
            }
        }

        /// <summary>
        /// Получить в уровня отметки трубы
        /// </summary>
        public double ToLevelTopChanged
        {
            get
            {
                if (ToLevelStatusChanged == fogMeasurementTypes.Surface)
                    return MaxEnvelope.MinY + HeightChanged;
                else
                    return ToLevelChanged + DeltaTopChanged;
            }
            set
            {
                // Writes through ToLevelChanged, which flags the pipe if the derived level differs
                // from the committed ToLevel.
                ToLevelChanged = value - DeltaTopChanged;
            }
        }

        /// <summary>
        /// Получить в уровня отметки дна трубы
        /// </summary>
        public double ToLevelBottomChanged
        {
            get
            {
                if (ToLevelStatusChanged == fogMeasurementTypes.Surface)
                    return MaxEnvelope.MinY;
                else
                    return ToLevelChanged + DeltaBottomChanged;
            }
            set
            {
                ToLevelChanged = value - DeltaBottomChanged;
            }
        }
        #region Methods

        /// <summary>
        /// Sets the specified pipe.
        /// </summary>
        /// <param name="oid">The oid.</param>
        /// <param name="id">The id.</param>
        /// <param name="fromManholeID">The from manhole id.</param>
        /// <param name="toManholeID">To manhole id.</param>
        /// <param name="length">The length.</param>
        /// <param name="height">The height.</param>
        /// <param name="roughness">The roughness.</param>
        /// <param name="fromLevel">From level.</param>
        /// <param name="toLevel">To level.</param>
        /// <param name="fromLevelStatus">From level status.</param>
        /// <param name="toLevelStatus">To level status.</param>
        public void Set(int oid, string id, string fromManholeID, string toManholeID, double length, double height, double roughness,
                        double fromLevel, double toLevel, fogMeasurementTypes fromLevelStatus, fogMeasurementTypes toLevelStatus, double fromAngle, double toAngle)
        {
            // These are plain setters with no change tracking.
            OID = oid;
            FromManholeID = fromManholeID;
            ToManholeID = toManholeID;
            // Delegates the remaining values; AssignmentType, Structures and orientation are left
            // unchanged.
            Set(id, length, height, roughness, fromLevel, toLevel, fromLevelStatus, toLevelStatus, fromAngle, toAngle);
        }

        /// <summary>
        /// Sets the specified ID.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="length">The length.</param>
        /// <param name="height">The height.</param>
        /// <param name="roughness">The roughness.</param>
        /// <param name="fromLevel">From level.</param>
        /// <param name="toLevel">To level.</param>
        /// <param name="fromLevelStatus">From level status.</param>
        /// <param name="toLevelStatus">To level status.</param>
        public void Set(string id, double length, double height, double roughness, double fromLevel, double toLevel,
            fogMeasurementTypes fromLevelStatus, fogMeasurementTypes toLevelStatus,
            double fromAngle, double toAngle)
        {
            // Goes through the committed setters, so pending values follow these values only while
            // IsChanged is false. While it is true, the earlier pending edits stay as they were.
            ID = id;
            Length = length;
            Height = height;
            Roughness = roughness;
            FromLevel = fromLevel;
            ToLevel = toLevel;
            FromLevelStatus = fromLevelStatus;
            ToLevelStatus = toLevelStatus;
            FromGeometryAngle = fromAngle;
            ToGeometryAngle = toAngle;
        }

        /// <summary>
        /// Swaps the two ends so that from and to describe the opposite direction, and flips
        /// IsReverseOrientation. Calling it twice restores the first state. Height, Length and the
        /// change flag are left unchanged.
        /// </summary>
        public void InvertOrientation()
        {
            IsReverseOrientation = !IsReverseOrientation;

            var manhole = ToManholeID;
            ToManholeID = FromManholeID;
            FromManholeID = manhole;

            // Swaps levels and statuses through the fields rather than the setters, which bypasses
            // pending copying and change flagging. The pending values are swapped separately below
            // so that each stays with its own end.
            var level = m_toLevel;
            m_toLevel = m_fromLevel;
            m_fromLevel = level;

            // Angles are exchanged without changing their values.
            var angle = ToGeometryAngle;
            ToGeometryAngle = FromGeometryAngle;
            FromGeometryAngle = angle;

            var status = m_toLevelStatus;
            m_toLevelStatus = m_fromLevelStatus;
            m_fromLevelStatus = status;

            var pendingLevel = m_toLevelChanged;
            m_toLevelChanged = m_fromLevelChanged;
            m_fromLevelChanged = pendingLevel;

            var pendingStatus = m_toLevelStatusChanged;
            m_toLevelStatusChanged = m_fromLevelStatusChanged;
            m_fromLevelStatusChanged = pendingStatus;
        }

        /// <summary>
        /// Builds a box that spans x from FixUpX to FixUpNextX and covers the top-to-bottom range
        /// of each end whose status is not Surface. It uses committed values and, when IsChanged is
        /// true, pending values as well. It returns null if any step throws.
        /// </summary>
        public override IDomain2D GetElementExtent()
        {
            try
            {
                IDomain2D extent = null;

                if (FromLevelStatus != fogMeasurementTypes.Surface)
                {
                    // Starts a zero-size box at the first known point and grows it by union; each
                    // later branch creates the box only if none exists yet.
                    extent = new Domain2D(FixUpX, FromLevelTop, 0, 0);
                    extent.UnionWith(FixUpX, FromLevelBottom);
                }

                if (ToLevelStatus != fogMeasurementTypes.Surface)
                {
                    if (extent != null)
                    {
                        extent.UnionWith(FixUpNextX, ToLevelTop);
                        extent.UnionWith(FixUpNextX, ToLevelBottom);
                    }
                    else
                    {
                        extent = new Domain2D(FixUpNextX, ToLevelTop, 0, 0);
                        extent.UnionWith(FixUpNextX, ToLevelBottom);
                    }
                }

                // Adds the pending levels too, so both the edited position and the committed
                // position fit in the box.
                if (IsChanged )
                {
                    if (FromLevelStatusChanged != fogMeasurementTypes.Surface)
                    {
                        if (extent != null)
                        {
                            extent.UnionWith(FixUpX, FromLevelTopChanged);
                            extent.UnionWith(FixUpX, FromLevelBottomChanged);
                        }
                        else
                        {
                            extent = new Domain2D(FixUpX, FromLevelTopChanged, 0, 0);
                            extent.UnionWith(FixUpX, FromLevelBottomChanged);
                        }
                    }

                    if (ToLevelStatusChanged != fogMeasurementTypes.Surface)
                    {
                        if (extent != null)
                        {
                            extent.UnionWith(FixUpNextX, ToLevelTopChanged);
                            extent.UnionWith(FixUpNextX, ToLevelBottomChanged);
                        }
                        else
                        {
                            extent = new Domain2D(FixUpNextX, ToLevelTopChanged, 0, 0);
                            extent.UnionWith(FixUpNextX, ToLevelBottomChanged);
                        }
                    }
                }

                // Adds the vertical range reported by the structures at the pipe's start x.
                AddStructureSpecificVerticalExtent(extent);

                return extent;
            }
            catch { return null; }
        }

        /// <summary>
        /// Uses the MinX and MaxX of the vertical extent from Structures as heights, and unites
        /// both with the extent at FixUpX.
        /// </summary>
        private void AddStructureSpecificVerticalExtent(IDomain2D elementExtent)
        {
            if (Structures != null)
            {
                var verticalExtent = ((IStructureArray)Structures).GetElementVerticalExtent();
                if (verticalExtent != null)
                {
                    elementExtent.UnionWith(FixUpX, verticalExtent.MinX);
                    elementExtent.UnionWith(FixUpX, verticalExtent.MaxX);
                }
            }
        }

        /// <summary>
        /// Horizontal distance only: 0 within [FixUpX, FixUpNextX], otherwise the distance to the
        /// nearer end. For example, with FixUpX 10 and Length 5, X 3 gives 7, X 17 gives 2 and X 12
        /// gives 0. Returns Double.MaxValue if evaluation throws.
        /// </summary>
        public override double GetDistance(IPoint2D point2D)
        {
            try
            {
                if (point2D.X < FixUpX)
                    return Math.Abs(FixUpX - point2D.X);
                else if (point2D.X > FixUpNextX)
                    return Math.Abs(point2D.X - FixUpNextX);
                else
                    return 0;
            }
            catch { return Double.MaxValue; }
        }
        /// <summary>
        /// Interpolates linearly between the two top elevations. For example, tops of 10 and 8 with
        /// Length 20 and distance 5 give ratio 0.25 and a result of 9.5. The ratio is not clamped,
        /// so distances outside 0..Length extrapolate.
        /// </summary>
        public double GetTopPointAtDistance(double distanceAlongPipe)
        {
            // Returns the start top for a zero length instead of dividing by zero.
            if (Length == 0)
                return FromLevelTop;
            double ratio = distanceAlongPipe / Length;
            return FromLevelTop * (1 - ratio) + ToLevelTop * ratio;
        }

        public double GetBottomPointAtDistance(double distanceAlongPipe)
        {
            if (Length == 0)
                return FromLevelBottom;
            double ratio = distanceAlongPipe / Length;
            // Unlike the top version, this clamps to the pipe ends. For example, distance 30 on
            // Length 20 gives ratio 1.5, clamped to 1, which returns ToLevelBottom.
            if (ratio < 0)
                ratio = 0;
            if (ratio > 1) 
                ratio = 1;
            return FromLevelBottom * (1 - ratio) + ToLevelBottom * ratio;
        }
        /// <summary>
        /// Horizontal gap between the pipe's x range and the domain's x range: 0 when they overlap,
        /// otherwise the smallest of the four end-to-end distances. For example, a pipe at 10..15
        /// and a domain at 20..25 give 5.
        /// </summary>
        public override double GetDistance(IDomain2D domain2D)
        {
            try
            {
                // IsIntersected requires a strict overlap, so a domain that only touches an end
                // falls through; the endpoint distances then still give 0.
                if (domain2D.DomainX.IsIntersected(new Domain1D(FixUpX, Length)))
                    return 0;

                double minDist = Math.Min(Math.Abs(FixUpX - domain2D.MinX), Math.Abs(FixUpX - domain2D.MaxX));
                minDist = Math.Min(minDist, Math.Abs(FixUpNextX - domain2D.MinX));
                minDist = Math.Min(minDist, Math.Abs(FixUpNextX - domain2D.MaxX));
                return minDist;
            }
            catch { return Double.MaxValue; }
        }

        #endregion
    }
}
