/*
 * Cuts a boundary polygon into square tiles so each tile can be processed on its own. No split
 * happens when the total line length is under a limit, or when the boundary's extent fits inside
 * one tile. Otherwise a grid of tiles with a side of 1000 m, converted into the polygon's units,
 * is laid from the extent's lower-left corner. Each tile is intersected with the boundary, and
 * only non-degenerate pieces are kept. Every piece records the whole polygon as its absolute
 * boundary.
 */
using System;
using System.Collections.Generic;
using Thiessen.Construction.Components;
using Thiessen.Core.Classic.Diagrams;
using Thiessen.CoreGeometry;

namespace Thiessen.Construction
{
    public class SubBoundaryConstructor : IThiessenSubBoundaryConstructor
    {
        #region Constants

        /// <summary>
        /// Side length, in meters, of one splitting tile. It is converted to geometry units for
        /// each boundary.
        /// </summary>
        private const double SINGLE_POLYGON_FOR_THIESSEN_EDGE_M = 1000;
        /// <summary>
        /// Lines shorter than this in total are never split, whatever the boundary's size.
        /// </summary>
        private const double MAX_POLYLINES_LENGTH = 10000;

        #endregion

        #region IThiessenSubBoundaryConstructor Members

        public IThiessenLineCollection ThiessenLines { get; set; }
        public double Tolerance { get; set; }

        public IList<IThiessenBoundary> SplitToSubBoundaries(IThiessenBoundary boundary)
        {
            // The input is rebuilt from its polygon, with that polygon as its own absolute
            // boundary, before any check or split.
            boundary = PreprocessBoundaryForSplitting(boundary);
            if (NoSplittingRequired(boundary))
            {
                return new List<IThiessenBoundary> { boundary };
            }

            return DoSplit(boundary);
        }

        #endregion

        #region Private Methods

        private bool NoSplittingRequired(IThiessenBoundary boundary)
        {
            if (ThiessenLines.TotalLength < MAX_POLYLINES_LENGTH)
            {
                return true;
            }

            double maxAreaSizeAllowed = GetMaxAreaSizeAllowed(boundary);
            Extent boundaryExtent = boundary.CalculateExtent();
            // Both sides must fit. An extent of 800 by 1200 units with a 1000-unit tile still gets
            // split.
            if (boundaryExtent.Width <= maxAreaSizeAllowed && boundaryExtent.Height <= maxAreaSizeAllowed)
            {
                return true;
            }

            return false;
        }

        private IList<IThiessenBoundary> DoSplit(IThiessenBoundary boundary)
        {
            var resultBoundaries = new List<IThiessenBoundary>();
            double maxAreaSizeAllowed = GetMaxAreaSizeAllowed(boundary);
            Extent boundaryExtent = boundary.CalculateExtent();

            // Number of tile rows and columns. For a non-integer ratio this is its ceiling: an
            // extent 2500 units high with 1000-unit tiles gives 2.5 + 0.5 = 3.0, so 3 rows.
            int heightCodeOption = (int)Math.Round(( boundaryExtent.Height / maxAreaSizeAllowed ) + 0.5 - double.Epsilon);
            int widthCodeOption = (int)Math.Round(( boundaryExtent.Width / maxAreaSizeAllowed ) + 0.5 - double.Epsilon);
            for (int heightCode = 0; heightCode < heightCodeOption; heightCode++)
            {
                // Tiles start at the extent's minimum corner and step by the tile size. The last
                // row or column can reach past the extent, and the intersection trims it.
                double e = boundaryExtent.YMin + maxAreaSizeAllowed * heightCode;
                for (int widthCode = 0; widthCode < widthCodeOption; widthCode++)
                {
                    double w = boundaryExtent.XMin + maxAreaSizeAllowed * widthCode;
                    var subBoundary = CutSubBoundaryOut(boundary, w, e, maxAreaSizeAllowed);
                    if (subBoundary != null)
                    {
                        resultBoundaries.Add(subBoundary);
                    }
                }
            }
            return resultBoundaries;
        }

        /// <summary>
        /// The polygon serves as both the boundary and its absolute boundary, and it is built
        /// through the absolute construction path.
        /// </summary>
        private IThiessenBoundary WrapAsThiessenBoundary(IEnginePolygon sourcePolygon)
        {
            var constructor = new ThiessenBoundaryConstructorWithAbsoluteEdges
                                                        {
                                                            BoundaryPolygon = sourcePolygon,
                                                            AbsoluteBoundaryPolygon = sourcePolygon
                                                        };

            return constructor.ConstructAsAbsolute();
        }

        /// <summary>
        /// The tile piece becomes the boundary, while the whole polygon is kept as the absolute
        /// boundary, so edges shared with the original outline can be told apart from tile cut
        /// edges.
        /// </summary>
        private IThiessenBoundary CreateSubBoundary(IEnginePolygon partialPolygon, IEnginePolygon sourcePolygon)
        {
            var constructor = new ThiessenBoundaryConstructorWithAbsoluteEdges
            {
                BoundaryPolygon = partialPolygon.CreateClone<IEnginePolygon>(),
                AbsoluteBoundaryPolygon = sourcePolygon
            };
            return constructor.Construct();
        }

        private IThiessenBoundary PreprocessBoundaryForSplitting(IThiessenBoundary boundary)
        {
            return WrapAsThiessenBoundary(boundary.BoundaryAsPolygon.CreateClone<IEnginePolygon>());
        }

        private IThiessenBoundary CutSubBoundaryOut(IThiessenBoundary boundary, double fromX, double fromY, double sideSize)
        {
            IEnginePolygon wholePolygon = boundary.BoundaryAsPolygon;
            var partialArea = new Extent(fromX, fromY,
                              fromX + sideSize, fromY + sideSize);

            IEnginePolygon result = wholePolygon.Intersect(partialArea);

            // Tiles that miss the polygon, or that touch it only along a line or at a point (zero
            // height or width), give no sub-boundary.
            if (result.IsEmpty || result.ShapeExtent.Height <= 0 || result.ShapeExtent.Width <= 0)
            {
                return null;
            }
            return CreateSubBoundary(result, wholePolygon);
        }

        /// <summary>
        /// The geometry factory converts 1000 m into the units of the boundary's polygon, so the
        /// tile size follows that polygon's coordinate system.
        /// </summary>
        private double GetMaxAreaSizeAllowed(IThiessenBoundary boundary)
        {
            return EngineGeometryFactory.Default.ConvertFromMetersToGeometryUnits(SINGLE_POLYGON_FOR_THIESSEN_EDGE_M,
                                                                                  boundary.BoundaryAsPolygon);
        }

        #endregion
    }
}
