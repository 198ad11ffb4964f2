/*
 * Chart for IFogCrossSection objects, built on SimpleXyChart. It offers hit tests on the section's
 * table points: first point within a proximity radius, projection onto the polyline's segments,
 * and rectangle selection. The section is read again from ObjectToVisualize on every access. The
 * radius comes from the view-port scale and screen DPI. Every public hit test first checks
 * CanNotVisualize and then returns -1, null, false or an empty list.
 */
namespace FOG.GraphControls.Controls.CrossSection
{
    #region usings
    
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;

    using FOG.Common.Geometry;
    using FOG.GraphControls.Controls.CommonControls;
    using FOG.GraphControls.CoordinatePrimitive;
    using FOG.Interfaces;

    using DesignerSerializationVisibility = System.ComponentModel.DesignerSerializationVisibility;

    #endregion

    /// <summary>
    /// Control for visualization
    /// of <see cref="IFogCrossSection"/> object
    /// </summary>
    public class AdvancedCrossSectionChart : SimpleXyChart
    {
        /// <summary>
        /// Utility class to draw single and multi selection via mouse
        /// </summary>
        private readonly SurfaceSelectionDrawer m_selectionDrawer;

        /// <summary>
        /// Creates new chart for <see cref="IFogCrossSection"/> visualization
        /// </summary>
        public AdvancedCrossSectionChart()
        {
            // init drawer
            m_selectionDrawer = new SurfaceSelectionDrawer(DrawSurface);
        }

        /// <summary>
        /// Type of object in surface
        /// of null if surface contains nothing
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IFogCrossSection CrossingSection
        {
            // Null when nothing is shown or the shown object is not an IFogCrossSection.
            get
            {
                if (ObjectToVisualize == null)
                {
                    return null;
                }

                return (ObjectToVisualize.VisualizableObject) as IFogCrossSection;
            }
        }

        /// <summary>
        /// Determines - Shift and Ctrl modifier keys must be pressed for start drawing of rectangle
        /// or this control always draw rectangle if mouse down
        /// </summary>
        [Browsable(true)]
        public bool AllowDrawSelectionRectangle
        {
            get
            {
                return m_selectionDrawer.AllowDrawSelectionRectangle;
            }

            set
            {
                m_selectionDrawer.AllowDrawSelectionRectangle = value;
            }
        }

        public IDomain2D CrossingSectionImageRectangle
        {
            get
            {
                if (WorkArea == null)
                {
                    return null;
                }

                return WorkArea.Backgroung.ImageRectangle;
            }
        }

        public Image CrossingSectionImage
        {
            get
            {
                if (WorkArea == null)
                {
                    return null;
                }

                return WorkArea.Backgroung.Image;
            }

            set
            {
                if (WorkArea != null)
                {
                    WorkArea.Backgroung.Image = value;
                }
            }
        }

        /// <summary>
        /// Returns the index of the first table point within the proximity radius of center, or -1;
        /// table order decides, not distance.
        /// </summary>
        public int GetFirstProximatePoint(IPoint2D center)
        {
            if (CanNotVisualize)
            {
                return -1;
            }

            var radius = CalculateProximityRadius();

            return GetFirstPointWithinProximityRadius(center, radius);
        }

        private int GetFirstPointWithinProximityRadius(IPoint2D center, double radius)
        {
            // CrossingSection is re-read from ObjectToVisualize on every pass of the loop.
            for (int i = 0; i < CrossingSection.TableValues.PointCount; i++)
            {
                var point = CrossingSection.TableValues[i];

                var dx = point.X - center.X;
                var dy = point.Y - center.Y;

                if ((dx * dx + dy * dy) <= radius * radius)
                {
                    return i;
                }
            }

            return -1;
        }

        private double CalculateProximityRadius()
        {
            double radius;
            using (var graphics = CreateGraphics())
            {
                // Physical width per device pixel times DpiX/25; for example SizeX 500, width 1000
                // px and DpiX 96 give 1.92 physical units.
                radius = WorkArea.ViewPort.PhysicalPort.SizeX / ((IViewPortDeviceConverter)WorkArea.ViewPort).DevicePort.Width * (graphics.DpiX / 25);
            }

            return radius;
        }

        /// <summary>
        /// Returns the point from GetNormalParametersIfAny for the first segment between points i
        /// and i+1 whose distance is non-negative and within the radius, and sets
        /// previousVertexIndex to i. With fewer than two points it returns null and -1.
        /// </summary>
        public IPoint2D GetPointOnLineByLocation(IPoint2D center, out int previousVertexIndex)
        {
            previousVertexIndex = -1;
            if (CanNotVisualize)
            {
                return null;
            }

            var proximityRadius = CalculateProximityRadius();
            int i;
            for (i = 0; i < CrossingSection.TableValues.PointCount - 1; i++)
            {
                var point1 = CrossingSection.TableValues[i];
                var point2 = CrossingSection.TableValues[i + 1];

                var segment = new GeometryLine(point1.X, point1.Y, point2.X, point2.Y);
                double xc, yc;
                var dist = segment.GetNormalParametersIfAny(center.X, center.Y, out xc, out yc);
                if ((dist >= 0) && (dist <= proximityRadius))
                {
                    previousVertexIndex = i;
                    return new Point2D(xc, yc);
                }
            }

            return null;
        }

        public bool HasSelectedPoints(IPoint2D upperLeft, IPoint2D bottomRight)
        {
            if (CanNotVisualize)
            {
                return false;
            }

            // Each table entry is cast to IFogCrossSectionTablePoint; Any stops at the first point
            // inside the rectangle.
            return CrossingSection.TableValues.Any(point => IsPointInExtent((IFogCrossSectionTablePoint)point, upperLeft, bottomRight));
        }

        public List<int> GetSelectedPoints(IPoint2D upperLeft, IPoint2D bottomRight)
        {
            var selectedPointsIds = new List<int>();

            if (CanNotVisualize)
            {
                return selectedPointsIds;
            }

            for (int i = 0; i < CrossingSection.TableValues.PointCount; i++)
            {
                var point = CrossingSection.TableValues[i];
                if (IsPointInExtent(point, upperLeft, bottomRight))
                {
                    selectedPointsIds.Add(i);
                }
            }

            return selectedPointsIds;
        }

        /// <summary>
        /// upperLeft carries the smaller X and larger Y. For upperLeft (0,10) and bottomRight
        /// (5,0), point (2,3) passes, and swapped corners match nothing.
        /// </summary>
        private bool IsPointInExtent(IFogCrossSectionTablePoint point, IPoint2D upperLeft, IPoint2D bottomRight)
        {
            return (point.X >= upperLeft.X) &&
                   (point.X <= bottomRight.X) &&
                   (point.Y <= upperLeft.Y) &&
                   (point.Y >= bottomRight.Y);
        }

        /// <summary>
        /// Checks VisualRepresentation rather than the table itself. WorkArea must not be null
        /// here, since its ViewPort is read first.
        /// </summary>
        private bool CanNotVisualize
        {
            get
            {
                return WorkArea.ViewPort == null ||
                       CrossingSection == null ||
                       CrossingSection.VisualRepresentation == null;
            }
        }
    }
}
