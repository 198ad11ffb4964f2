namespace FOG.GraphControls.ConstructPrimitive
{
    #region Using Directives
    using FOG.GraphControls.CoordinatePrimitive;
    using FOG.Interfaces;
    #endregion Using Directives

    /// <summary>
    /// Implementation of a structure crossing the calculated level
    /// </summary>
    internal class CrossingPipeObject : ConstructObject, ICrossingPipeObject
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public CrossingPipeObject()
            : this(Common.Properties.Resources.NO_VALUE, 0, 0, 0, fogMeasurementTypes.No, PipeLevelLocationType.Outside)
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="crossingPipeObject"></param>
        public CrossingPipeObject(ICrossingPipeObject crossingPipeObject)
            :this(crossingPipeObject.ID, crossingPipeObject.FixUpX, crossingPipeObject.CrossLevel, crossingPipeObject.Height,
                crossingPipeObject.CrossLevelStatus, crossingPipeObject.AssignmentType)
        {
            // These four fields are not in the chained constructor's parameter list, so they are
            // copied here. PipeIntersectingPoint is not copied.
            this.Type = crossingPipeObject.Type;
            this.IsBoundToManhole = crossingPipeObject.IsBoundToManhole;
            this.BoundId = crossingPipeObject.BoundId;
            this.BoundIndex = crossingPipeObject.BoundIndex;
        }

        /// <summary>
        /// Constructor using parameters
        /// </summary>
        /// <param name="id"></param>
        /// <param name="x"></param>
        /// <param name="crossLevel"></param>
        /// <param name="height"></param>
        /// <param name="crossLevelStatus"></param>
        /// <param name="assignmentType"></param>
        public CrossingPipeObject(string id, double x, double crossLevel, double height,
            fogMeasurementTypes crossLevelStatus, PipeLevelLocationType assignmentType)
        {
            this.ID = id;
            this.FixUpX = x;
            this.CrossLevel = crossLevel;
            this.Height = height;
            this.CrossLevelStatus = crossLevelStatus;
            this.AssignmentType = assignmentType;
            // A BoundIndex of -1 means no index is bound until a caller sets one.
            this.BoundIndex = -1;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// 
        /// </summary>
        public double FixUpX { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public double Height { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public double CrossLevel { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public bool IsBoundToManhole { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public string BoundId { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public int BoundIndex { get; set; }

        /// <summary>
        /// Y if intersecting point within line
        /// </summary>
        public double PipeIntersectingPoint { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public fogMeasurementTypes CrossLevelStatus { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public PipeLevelLocationType AssignmentType { get; set; }

        /// <summary>
        /// Delta between calculated height and top level of crossing structure
        /// </summary>
        public double DeltaTop
        {
            get
            {
                // Example with Height 2: Outside gives 0, Inside gives 2 and Average gives 1. Any
                // other AssignmentType falls through to 0.
                double d = 0;
                switch (AssignmentType)
                {
                    case PipeLevelLocationType.Outside:
                        d = 0;
                        break;
                    case PipeLevelLocationType.Inside:
                        d = Height;
                        break;
                    case PipeLevelLocationType.Average:
                        d = Height / 2;
                        break;
                }
                return d;
            }
        }

        /// <summary>
        /// Delta between calculated height and bottom level of crossing structure
        /// </summary>
        public double DeltaBottom
        {
            get
            {
                // With Height 2: Outside gives -2, Inside 0 and Average -1. So DeltaTop -
                // DeltaBottom always equals Height for the three listed types.
                double d = 0;
                switch (AssignmentType)
                {
                    case PipeLevelLocationType.Outside:
                        d = -Height;
                        break;
                    case PipeLevelLocationType.Inside:
                        d = 0;
                        break;
                    case PipeLevelLocationType.Average:
                        d = -Height / 2;
                        break;
                }
                return d;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public double CrossLevelTop
        {
            get
            {
                double level;
                switch (CrossLevelStatus)
                {
                    case fogMeasurementTypes.No:
                        // With no measured level, the structure is drawn from the bottom of
                        // MaxEnvelope. Its top is then MinY plus Height.
                        level = MaxEnvelope.MinY + Height;
                        break;
                    default:
                        level = CrossLevel + DeltaTop;
                        break;
                }

                return level;
            }
            set
            {
                // This inverts the getter. It only holds while CrossLevelStatus is not No, because
                // the getter ignores CrossLevel in that case.
                CrossLevel = value - DeltaTop;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public double CrossLevelBottom
        {
            get
            {
                double level;
                switch (CrossLevelStatus)
                {
                    case fogMeasurementTypes.No:
                        // With no measurement, the bottom is pinned to the envelope minimum.
                        level = MaxEnvelope.MinY;
                        break;
                    default:
                        level = CrossLevel + DeltaBottom;
                        break;
                }

                return level;
            }
            set
            {
                // Example: Outside with Height 2, setting the bottom to 10 gives CrossLevel 12 and
                // a top of 12.
                CrossLevel = value - DeltaBottom;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public double CrossLevelCenter
        {
            get
            {
                double level;
                switch (CrossLevelStatus)
                {
                    case fogMeasurementTypes.No:
                        // With no measurement, the center equals the bottom, not the envelope
                        // minimum plus half the Height.
                        level = MaxEnvelope.MinY;
                        break;
                    default:
                        level = CrossLevel + (DeltaTop + DeltaBottom) / 2;
                        break;
                }

                return level;
            }
            set
            {
                // Example: Average with Height 2 gives deltas of 1 and -1. The midpoint offset is
                // 0, so CrossLevel equals the center.
                CrossLevel = value - (DeltaTop + DeltaBottom) / 2;
            }
        }

        #endregion Properties

        #region Implementation of IFogNetworkElementExtent

        /// <summary>
        /// Spatial data about X-extent of element. Defined on manhole Height.
        /// </summary>
        /// <returns></returns>
        public override IDomain2D GetElementExtent()
        {
            try
            {
                IDomain2D extent = null;
                
                // NO value - no data about level - area not calculated
                if (CrossLevelStatus != fogMeasurementTypes.No)
                {
                    // This builds a zero-size domain at the top point and then widens it to the
                    // bottom, giving a vertical segment at FixUpX.
                    extent = new Domain2D(FixUpX, CrossLevelTop, 0, 0);
                    extent.UnionWith(FixUpX, CrossLevelBottom);
                }

                // return value
                return extent;
            }
            catch { return null; }
        }

        /// <summary>
        /// Compute X-distance between crossing point and structure
        /// </summary>
        /// <param name="point2D"></param>
        /// <returns></returns>
        public override double GetDistance(IPoint2D point2D)
        {
            // A null point yields the largest possible distance, so a nearest-item search will
            // never pick it.
            if (point2D == null)
                return double.MaxValue;

            try
            {
                return System.Math.Abs(FixUpX - point2D.X);
            }
            catch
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
            if (domain2D == null)
                return double.MaxValue;

            try
            {
                // structure height is included within visual domaim - distance equal zero
                if (domain2D.Contains(FixUpX, domain2D.MiddleY))
                    return 0;

                // outside visible domain the most narrow distance
                return System.Math.Min(System.Math.Abs(FixUpX - domain2D.MinX), 
                       System.Math.Abs(FixUpX - domain2D.MaxX));
  
            }
            catch
            {
                return double.MaxValue;
            }
        }
         
        #endregion Implementation of IFogNetworkElementExtent
    }
}
