using System;

namespace Thiessen.Core.Classic.Fortune
{
    /// <summary>
    /// Edge of the Voronoi graph between the cells of LeftData and RightData. Going from
    /// FromVertex to ToVertex, LeftData lies on the left in the builder's screen orientation
    /// (Y growing downwards), that is on the right hand side in plain coordinates. An end that
    /// runs to infinity is FortuneComputation.InfiniteVector.
    /// </summary>
    public class FortuneVoronoiEdge
    {
        public FortuneVoronoiEdge()
        {
            FromVertex = FortuneComputation.InfiniteVector;
            ToVertex = FortuneComputation.InfiniteVector;
        }

        public FortuneVector LeftData { get; set; }

        public FortuneVector RightData { get; set; }

        public FortuneVector FromVertex { get; set; }

        public FortuneVector ToVertex { get; set; }

        /// <summary>
        /// Set for edges that fall outside the extent; they take no part in the cells.
        /// </summary>
        public bool NeedIgnore { get; set; }

        public bool IsInfinite
        {
            get { return FromVertex == FortuneComputation.InfiniteVector && ToVertex == FortuneComputation.InfiniteVector; }
        }

        public bool IsPartlyInfinite
        {
            get { return FromVertex == FortuneComputation.InfiniteVector || ToVertex == FortuneComputation.InfiniteVector; }
        }

        public double Length
        {
            get
            {
                if (IsPartlyInfinite)
                {
                    return double.PositiveInfinity;
                }

                return FortuneComputation.Dist(FromVertex, ToVertex);
            }
        }

        /// <summary>
        /// A point of the edge line: the finite end of a ray, the start of a finite edge, or the
        /// middle between the two sites of a line.
        /// </summary>
        public FortuneVector FixedPoint
        {
            get
            {
                if (FromVertex != FortuneComputation.InfiniteVector)
                {
                    return FromVertex;
                }

                if (ToVertex != FortuneComputation.InfiniteVector)
                {
                    return ToVertex;
                }

                return new FortuneVector((LeftData.X + RightData.X) / 2, (LeftData.Y + RightData.Y) / 2);
            }
        }

        /// <summary>
        /// Direction of the edge: from FromVertex to ToVertex, and for a ray from its finite end
        /// towards infinity.
        /// </summary>
        public FortuneVector DirectionVector
        {
            get
            {
                if (!IsPartlyInfinite)
                {
                    return new FortuneVector(ToVertex.X - FromVertex.X, ToVertex.Y - FromVertex.Y);
                }

                // perpendicular to the sites, turned so that LeftData is on the right hand side
                var direction = new FortuneVector(RightData.Y - LeftData.Y, LeftData.X - RightData.X);
                if (FromVertex == FortuneComputation.InfiniteVector && ToVertex != FortuneComputation.InfiniteVector)
                {
                    direction.SetValues(-direction.X, -direction.Y);
                }

                return direction;
            }
        }

        /// <summary>
        /// Swaps the sites when LeftData is not on the side the orientation rule asks for.
        /// </summary>
        public void SetCorrectOrientationToRightLeftData()
        {
            if (IsPartlyInfinite)
            {
                return;
            }

            FortuneVector site = LeftData ?? RightData;
            if (site == null)
            {
                return;
            }

            double cross = (ToVertex.X - FromVertex.X) * (site.Y - FromVertex.Y) - (ToVertex.Y - FromVertex.Y) * (site.X - FromVertex.X);
            bool siteIsLeftData = ReferenceEquals(site, LeftData);
            // LeftData belongs on the negative side of the cross product
            if ((cross > 0 && siteIsLeftData) || (cross < 0 && !siteIsLeftData))
            {
                FortuneVector temp = LeftData;
                LeftData = RightData;
                RightData = temp;
            }
        }
    }
}
