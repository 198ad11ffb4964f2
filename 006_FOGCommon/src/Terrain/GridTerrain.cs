/*
 * Reads terrain heights from a raster layer at map points. The constructor takes cell size,
 * top-left corner and spatial reference from the layer, falling back to a default reference when
 * the layer's is missing or unknown. FillProfileByGrid walks the raster's pixel blocks with a
 * cursor and fills each still-NaN profile entry whose point lies in the current block, weighting
 * up to four nearby cells. GetValue does this for one point, while GetProfileByGrid and
 * CalculateTerrainLevelsAtPoints build NaN placeholders, fill them and return the heights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Common.Terrain
{
    /// <summary>
    /// The grid terrain computing
    /// </summary>
    public sealed class GridTerrain : ITerrainCalculator
    {
        /// <summary>
        /// May be null; then m_raster stays null and every lookup returns early.
        /// </summary>
        private readonly IRasterLayer m_rasterLayer;

        private readonly IRaster m_raster;

        private readonly ISpatialReference m_rasterSpatialReference;

        /// <summary>
        /// Mean cell size in raster map units; it places blocks and turns map coordinates into
        /// fractional cell offsets.
        /// </summary>
        private readonly double m_cellWidth;

        private readonly double m_cellHeight;

        /// <summary>
        /// Left and top edges of the layer's extent; every pixel block is placed relative to them.
        /// </summary>
        private readonly double m_rasterXMin;

        private readonly double m_rasterYMax;


        /// <summary>
        /// A cell index pair inside one pixel block. Value equality lets the HashSet drop
        /// duplicates when the floor and ceiling of an offset coincide.
        /// </summary>
        private sealed class GridPoint : IEquatable<GridPoint>
        {
            public int X { get; set; }

            public int Y { get; set; }

            public double DistanceTo(double x, double y)
            {
                // Distance in cell units between this cell and a fractional offset.
                return Math.Sqrt((X - x) * (X - x) + (Y - y) * (Y - y));
            }
            public override int GetHashCode()
            {
                // Equal points give equal hashes, which the HashSet relies on.
                return X.GetHashCode() ^ Y.GetHashCode();
            }
            public override bool Equals(object obj)
            {
                return this.Equals(obj as GridPoint);
            }
            public bool Equals(GridPoint other)
            {
                if (other == null) return false;
                return X == other.X && Y == other.Y;
            }
        }

        /// <summary>
        /// Wraps one pixel block from the cursor together with its map-space bounds, so points can
        /// be tested against it and cell values read.
        /// </summary>
        private sealed class GridPixelBlock
        {
            private readonly double m_cellWidth;

            private readonly double m_cellHeight;

            public GridPixelBlock(IPixelBlock data, double cellWidth, double cellHeight)
            {
                Data = data;
                // MaxX is the last pixel index across (width - 1) and MaxY the last one down.
                MaxX = Data.Width - 1;
                MaxY = Data.Height - 1;
                m_cellHeight = cellHeight;
                m_cellWidth = cellWidth;
            }

            public void SetTopLeftXy(double x, double y)
            {
                XBase = x;
                YBase = y;
                // The bounds run one full cell per pixel to the right and downward. For example, a
                // block 128 pixels wide with 10-unit cells starting at x = 500 reaches 1780.
                XBlockMax = XBase + (MaxX + 1) * m_cellWidth;
                YBlockMin = YBase - (MaxY + 1) * m_cellHeight;
            }

            public IPixelBlock Data { get; private set; }

            public int MaxX { get; private set; }

            public int MaxY { get; private set; }

            public double XBase { get; private set; }

            public double YBase { get; private set; }

            public double YBlockMin { get; private set; }

            public double XBlockMax { get; private set; }

            public bool ContainsPoint(double x, double y)
            {
                // The edges are inclusive, so a point on a shared border is taken by whichever
                // block the cursor gives first.
                return x >= XBase && x <= XBlockMax && y >= YBlockMin && y <= YBase;
            }
            public bool ContainsColumn(int column)
            {
                // A "column" is checked against MaxY and a "row" against MaxX, matching GetValue,
                // which passes the row as the pixel's x and the column as its y.
                return column >= 0 && column <= MaxY;
            }
            public bool ContainsRow(int row)
            {
                return row >= 0 && row <= MaxX;
            }
            public bool ContainsCell(int row, int column)
            {
                return ContainsColumn(column) && ContainsRow(row);
            }
            public double GetValue(int row, int column)
            {
                // Reads plane 0 only and converts whatever pixel type it holds to double.
                return Convert.ToDouble(Data.GetVal(0, row, column));
            }
        }

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="rasterLayer">The raster layer.</param>
        /// <param name="defaultSpatialReference">if rasterLayer's sr is wrong, use this one (if not null)</param>
        public GridTerrain(IRasterLayer rasterLayer, ISpatialReference defaultSpatialReference)
        {
            m_rasterLayer = rasterLayer;
            if (m_rasterLayer != null)
            {

                IGeoDataset dataset = (IGeoDataset) m_rasterLayer;
                m_rasterSpatialReference = dataset.SpatialReference;
                // Falls back to the given reference only when the layer has none or an unknown
                // one; if the fallback is null, the layer's value is kept.
                if (m_rasterSpatialReference == null || m_rasterSpatialReference is IUnknownCoordinateSystem)
                {
                    if (defaultSpatialReference != null)
                    {
                        m_rasterSpatialReference = defaultSpatialReference;
                    }
                }

                IEnvelope extent = dataset.Extent;
                IRaster raster = m_rasterLayer.Raster;
                IRasterProps props = (IRasterProps) raster;
                IPnt pnt = props.MeanCellSize();
                m_cellWidth = pnt.X;
                m_cellHeight = pnt.Y;
                m_rasterXMin = extent.XMin;
                m_rasterYMax = extent.YMax;

                m_raster = m_rasterLayer.Raster;
            }
        }

        /// <summary>
        /// Gets the raster spatial reference.
        /// </summary>
        public ISpatialReference RasterSpatialReference
        {
            get { return m_rasterSpatialReference; }
        }

        /// <summary>
        /// Gets the width of the cell.
        /// </summary>
        public double CellWidth
        {
            get { return m_cellWidth; }
        }

        /// <summary>
        /// Gets the height of the cell.
        /// </summary>
        public double CellHeight
        {
            get { return m_cellHeight; }
        }

        /// <summary>
        /// Gets the raster layer.
        /// </summary>
        public IRasterLayer RasterLayer
        {
            get { return m_rasterLayer; }
        }

        /// <summary>
        /// Calculates level Z for points in profile having X and Y only
        /// </summary>
        public void FillProfileByGrid(List<IPoint> points, List<TerrainPoint> profile)
        {
            FillProfileByGrid(points, profile, null);
        }

        /// <summary>
        /// Computes Y values into profile for the given points.
        /// </summary>
        /// <param name="points">Points of line</param>
        /// <param name="profile">Output vector with array of values. Must be allocated  and filled by delta values</param>
        /// <param name="progressBar">The progress bar.</param>
       public void FillProfileByGrid(List<IPoint> points, List<TerrainPoint> profile, IFogProgressBar progressBar)
        {
            // The profile must hold at least as many entries as there are points, and only entries
            // whose Y is NaN are filled; entries holding a number count as done.
            if (m_raster == null || points == null)
            {
                return;
            }
            // dumb version to avoid ifs
            if (progressBar == null)
            {
                progressBar = new DummyProgressBar();
            }
           
            // define unbuilt points
            int hollows = points.Count;
            
            // assume, that's all
            if (hollows == 0)
            {
                return;
            }

            // try to use pixel blocks to obtain values
            IRasterCursor cursor = m_raster.CreateCursor();
            try
            {
                // The cursor's current block is read before Next, so the first block is handled
                // without an initial Next. The loop ends when blocks run out or every point is
                // filled, and points outside all blocks stay NaN.
                do // for all pixel blocks
                {
                    IPixelBlock pixelBlock = cursor.PixelBlock;
                    var block = new GridPixelBlock(pixelBlock, m_cellWidth, m_cellHeight);
                    // The block's top lies the cursor's pixel row offset times the cell height
                    // below the raster top, so TopLeft.Y = 256 with 10-unit cells puts it 2560
                    // below YMax. The left edge is always the raster's XMin, whatever TopLeft.X
                    // is.
                    block.SetTopLeftXy(m_rasterXMin, m_rasterYMax - m_cellHeight * cursor.TopLeft.Y);
                    for (int i = 0; i < points.Count; i++)
                    {
                        IPoint point = points[i];
                        var terrainPoint = profile[i];
                        // for all undefined point
                        if (double.IsNaN(terrainPoint.Y) && block.ContainsPoint(point.X, point.Y)) // if the point is in block bound
                        {
                            hollows--;
                            terrainPoint.Y = GetValueOfPointInBlock(point.X, point.Y, block);
                            // One step per filled point, so a bar whose maximum equals the point
                            // count ends full when every point is filled.
                            progressBar.Step();
                        }
                    }
                } while (cursor.Next() && hollows > 0);
            }
            finally
            {
                // The finally block releases the cursor even when interpolation throws.
                Marshal.ReleaseComObject(cursor);
            }
        }

        public double GetValue(double x, double y)
        {
            // NaN is returned when there is no raster or no block contains the point; the loop
            // ends at the first block that yields a value.
            double value = double.NaN;
            if (m_raster == null)
            {
                return value;
            }

            // try to use pixel blocks to obtain values
            IRasterCursor cursor = m_raster.CreateCursor();
            try
            {
                var point = new TerrainPoint(x, y);
                cursor.Reset();
                do // for all pixel blocks
                {
                    IPixelBlock pixelBlock = cursor.PixelBlock;
                    var block = new GridPixelBlock(pixelBlock, m_cellWidth, m_cellHeight);
                    block.SetTopLeftXy(m_rasterXMin, m_rasterYMax - m_cellHeight * cursor.TopLeft.Y);
                    if (block.ContainsPoint(point.X, point.Y)) // if the point is in block bound
                    {
                        value = GetValueOfPointInBlock(x, y, block);
                    }
                } while (cursor.Next() && double.IsNaN(value));
            }
            finally
            {
                Marshal.ReleaseComObject(cursor);
            }
            return value;
        }

        /// <summary>
        /// Gets the profile by grid.
        /// </summary>
        /// <param name="inputPoints">input points</param>
        /// <returns>
        /// The <see cref="List{TerrainPoint}"/>.
        /// </returns>
        public List<TerrainPoint> GetProfileByGrid(List<IPoint> inputPoints)
        {
            var result = new List<TerrainPoint>();

            if (inputPoints == null || inputPoints.Count <= 0) return result;

            var points = new List<IPoint>(inputPoints.Count);

            // Each entry of the caller's list is replaced by its projection into the raster's
            // reference, and copies of the projected points are collected for the lookup.
            for (int i = 0; i < inputPoints.Count; i++)
            {
                //project all input points to raster Sr
                inputPoints[i] = GeometryUtils.Project<IPoint>(inputPoints[i], m_rasterSpatialReference);

                IPoint p = GeometryUtils.CreateCopy<IPoint>(inputPoints[i]);
                p.X = inputPoints[i].X;
                p.Y = inputPoints[i].Y;

                points.Add(p);
            }

            for (int i = 0; i < points.Count; i++)
            {
                // X is 0 and Y is NaN, marking each entry as not yet filled.
                result.Add(new TerrainPoint(0, double.NaN));
            }

            FillProfileByGrid(points, result);

            // set zero for undefined points
            for (int i = 0; i < result.Count; i++)
            {
                var point = result[i];
                if (double.IsNaN(point.Y))
                {
                    // Points outside the raster get height 0, so they cannot be told apart from
                    // real zero heights in the result.
                    point.Y = 0;
                }
            }

            return result;
        }

        private double GetValueOfPointInBlock(double x, double y, GridPixelBlock pixelBlock)
        {
            // Map coordinates become fractional cell offsets inside the block: x gives "row", and
            // y, counted downward, gives "column". Subtracting 0.5 moves from cell corners to cell
            // centres. With 10-unit cells, x = XBase + 25 gives row 2.5 and r = 2.0, the centre of
            // cell 2.
            double row = (x - pixelBlock.XBase) / m_cellWidth;
            double column = -(y - pixelBlock.YBase) / m_cellHeight;
            double r = row - 0.5;
            double c = column - 0.5;
            IEnumerable<GridPoint> neighborsGridPoints = GetNeighbourGridPoints(r, c, pixelBlock);
            double distancesSum = 0;
            double z = 0;
            foreach (GridPoint gridPoint in neighborsGridPoints)
            {
                double m = gridPoint.DistanceTo(r, c);
                // The weight 1 / (1 + d²) stays finite at distance 0, so a point on a cell centre
                // takes that cell's value. At r = 2.5, c = 3.5 all four cells are sqrt(0.5) away,
                // each weighs 1 / 1.5, and the result is their plain average.
                distancesSum += 1.0 / (1 + m * m); // weight computation
                z += pixelBlock.GetValue(gridPoint.X, gridPoint.Y)/(1 + m*m);
            }
            if (distancesSum == 0)
            {
                // Reached only when none of the neighbour cells lies inside the block.
                throw new InvalidOperationException("Pixel block doesn't support this point");
            }
            return z / distancesSum;
        }

        private IEnumerable<GridPoint> GetNeighbourGridPoints(double row, double column, GridPixelBlock pixelBlock)
        {
            var result = new HashSet<GridPoint>();

            // Uses the floor and ceiling of each offset, giving up to four cells. Cells outside
            // this block are left out, so near block edges fewer cells are averaged and cells in
            // adjacent blocks are not used.
            int curRow = (int) Math.Floor(row);
            int nxtRow = (int) Math.Ceiling(row);

            int curCol = (int) Math.Floor(column);
            int nxtCol = (int) Math.Ceiling(column);

            if (pixelBlock.ContainsCell(curRow, curCol))
                result.Add(new GridPoint { X = curRow, Y = curCol });
            if (pixelBlock.ContainsCell(curRow, nxtCol))
                result.Add(new GridPoint { X = curRow, Y = nxtCol });
            if (pixelBlock.ContainsCell(nxtRow, nxtCol))
                result.Add(new GridPoint { X = nxtRow, Y = nxtCol });
            if (pixelBlock.ContainsCell(nxtRow, curCol))
                result.Add(new GridPoint { X = nxtRow, Y = curCol });

            return result;
        }

        public IEnumerable<double> CalculateTerrainLevelsAtPoints(IEnumerable<IPoint> points,
                                                               IFogProgressBar progressor)
        {
            // Heights are returned in input order, and points outside the raster stay NaN rather
            // than 0. The points are not projected, so they must already be in the raster's
            // reference.
            var pointsList = points.ToList();
            var profile = new List<TerrainPoint>();
            for (int i = 0; i < pointsList.Count; i++)
            {
                profile.Add(new TerrainPoint(0, double.NaN));
            }
            this.FillProfileByGrid(pointsList, profile, progressor);
            // Select is lazy, but the profile is already filled at this point.
            return profile.Select(point => point.Y);
        }

        /// <summary>
        /// The terrain point.
        /// </summary>
        public sealed class TerrainPoint
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="TerrainPoint"/> class.
            /// </summary>
            /// <param name="x">The x.</param>
            /// <param name="y">The y.</param>
            public TerrainPoint(double x, double y)
            {
                X = x;
                Y = y;
            }

            /// <summary>
            /// Gets or sets the x.
            /// </summary>
            public double X { get; set; }

            /// <summary>
            /// Gets or sets the y.
            /// </summary>
            public double Y { get; set; }
        }
    }
}
