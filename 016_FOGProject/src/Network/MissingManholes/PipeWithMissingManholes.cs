/*
 * Models a pipe whose end manholes may be missing. It maps the digitized ends of its calculation
 * line to its logical from and to ends, and it tracks which missing manholes have been supplied.
 * ValidateSnapping checks that the supplied manholes sit exactly on the matching ends of a given
 * polyline.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Common;

namespace FOG.Project.Network.MissingManholes
{
    internal class PipeWithMissingManholes : NetworkPipe
    {
        /// <summary>
        /// The manhole IDs are passed as null, so missing ends are tracked only through the flags
        /// and MissingManhole properties.
        /// </summary>
        public PipeWithMissingManholes (string id, int oid) : base(id, oid, null, null)
        {
        }

        public IPolyline Line { get; set; }
        public IPolyline LineForCalculations { get; set; }

        /// <summary>
        /// This requires LineForCalculations to be set. A pipe digitized against the logical
        /// direction swaps its ends: a line drawn from A to B gives logical from point B.
        /// </summary>
        public IPoint LogicalFromPoint
        {
            get
            {
                if (!IsPipeDigitizedAgainstLogicalDirection) return LineForCalculations.FromPoint;
                return LineForCalculations.ToPoint;
            }
        }

        public IPoint LogicalToPoint
        {
            get
            {
                if (!IsPipeDigitizedAgainstLogicalDirection) return LineForCalculations.ToPoint;
                return LineForCalculations.FromPoint;
            }
        }

        public bool IsMissingFromManhole { get; set; }
        public MissingManhole MissingFromManhole { get; set; }

        public bool IsMissingToManhole { get; set; }
        public MissingManhole MissingToManhole { get; set; }


        public bool HasMissingManholes
        {
            // This is true only while a flagged end still has no MissingManhole assigned.
            get { return (IsMissingFromManhole && MissingFromManhole == null) || (IsMissingToManhole && MissingToManhole == null); }
        }

        public bool HadMissingManholesOriginally
        {
            // This ignores assignments, so it stays true after the missing manholes are filled in.
            get { return IsMissingFromManhole || IsMissingToManhole; }
        }

        public bool IsExactManholeSnapping { get; private set; }

        public double? FromLevel { get; set; }
        public double? ToLevel { get; set; }

        public void ValidateSnapping(IPolyline pipeGeometry)
        {
            // The flag starts true and each assigned manhole ANDs in its check, so with no
            // manholes assigned it stays true. A distance below double.Epsilon means the points
            // must match exactly.
            IsExactManholeSnapping = true;

            if (MissingFromManhole != null)
            {
                // When digitized against the logical direction, the logical from manhole is
                // checked against the polyline's ToPoint.
                if (IsPipeDigitizedAgainstLogicalDirection)
                    IsExactManholeSnapping &= GeometryUtils.GetDistanceBetweenTwoPoints(MissingFromManhole.Location, pipeGeometry.ToPoint) < double.Epsilon;
                else
                    IsExactManholeSnapping &= GeometryUtils.GetDistanceBetweenTwoPoints(MissingFromManhole.Location, pipeGeometry.FromPoint) < double.Epsilon;
            }

            if (MissingToManhole != null)
            {
                if (IsPipeDigitizedAgainstLogicalDirection)
                    IsExactManholeSnapping &= GeometryUtils.GetDistanceBetweenTwoPoints(MissingToManhole.Location, pipeGeometry.FromPoint) < double.Epsilon;
                else
                    IsExactManholeSnapping &= GeometryUtils.GetDistanceBetweenTwoPoints(MissingToManhole.Location, pipeGeometry.ToPoint) < double.Epsilon;
            }
        }
    }
}
