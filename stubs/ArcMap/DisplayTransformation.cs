// Plain stand-in for the ArcMap host: the display transformation (IDisplayTransformation) between the pixels
// of the map pane and map units: the visible bounds are fitted to the pane, north up, square pixels.
using System;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ArcMap
{
    /// <summary>Pixels ↔ map units for a pane of DeviceWidth × DeviceHeight pixels showing VisibleBounds.</summary>
    public class DisplayTransformation : IDisplayTransformation
    {
        private const double MetersPerInch = 0.0254;
        private double m_centerX = 500, m_centerY = 375, m_unitsPerPixel = 1;
        private IEnvelope m_bounds;

        public DisplayTransformation()
        {
            DeviceWidth = 800;
            DeviceHeight = 600;
            Resolution = 96;
            Units = esriUnits.esriMeters;
            VisibleBounds = Envelope(0, 0, 1000, 750);
            Bounds = Envelope(0, 0, 1000, 750);
        }

        public int DeviceWidth { get; private set; }

        public int DeviceHeight { get; private set; }

        /// <summary>Map units one pixel covers.</summary>
        public double UnitsPerPixel => m_unitsPerPixel;

        /// <summary>The pane changed size: the centre and scale stay.</summary>
        public void SetDeviceSize(int width, int height)
        {
            DeviceWidth = Math.Max(1, width);
            DeviceHeight = Math.Max(1, height);
        }

        public double Resolution { get; set; }

        public esriUnits Units { get; set; }

        public ISpatialReference SpatialReference { get; set; }

        public tagRECT DeviceFrame
        {
            get { return new tagRECT { left = 0, top = 0, right = DeviceWidth, bottom = DeviceHeight }; }
            set { SetDeviceSize(value.right - value.left, value.bottom - value.top); }
        }

        /// <summary>The full extent of the data.</summary>
        public IEnvelope Bounds
        {
            get { return Envelope(m_bounds.XMin, m_bounds.YMin, m_bounds.XMax, m_bounds.YMax); }
            set { m_bounds = Envelope(value.XMin, value.YMin, value.XMax, value.YMax); }
        }

        /// <summary>Setting shows the whole envelope, centred, with the scale that fits it into the pane.</summary>
        public IEnvelope VisibleBounds
        {
            get { return FittedBounds; }
            set
            {
                m_centerX = (value.XMin + value.XMax) / 2;
                m_centerY = (value.YMin + value.YMax) / 2;
                double upp = Math.Max((value.XMax - value.XMin) / DeviceWidth, (value.YMax - value.YMin) / DeviceHeight);
                m_unitsPerPixel = upp > 0 ? upp : m_unitsPerPixel;
            }
        }

        /// <summary>The map area the pane shows.</summary>
        public IEnvelope FittedBounds
        {
            get
            {
                double halfW = DeviceWidth * m_unitsPerPixel / 2, halfH = DeviceHeight * m_unitsPerPixel / 2;
                return Envelope(m_centerX - halfW, m_centerY - halfH, m_centerX + halfW, m_centerY + halfH);
            }
        }

        /// <summary>The scale 1:ScaleRatio for map units in meters.</summary>
        public double ScaleRatio
        {
            get { return m_unitsPerPixel * Resolution / MetersPerInch; }
            set
            {
                if (value > 0)
                {
                    m_unitsPerPixel = value * MetersPerInch / Resolution;
                }
            }
        }

        /// <summary>The map point under pixel (x, y), y counted down from the pane's top.</summary>
        public IPoint ToMapPoint(int x, int y)
        {
            IPoint point = new PointClass();
            point.X = m_centerX + (x - DeviceWidth / 2.0) * m_unitsPerPixel;
            point.Y = m_centerY - (y - DeviceHeight / 2.0) * m_unitsPerPixel;
            point.SpatialReference = SpatialReference;
            return point;
        }

        /// <summary>The pixel showing a map point.</summary>
        public void FromMapPoint(IPoint mapPoint, out int x, out int y)
        {
            x = (int)Math.Round(DeviceWidth / 2.0 + (mapPoint.X - m_centerX) / m_unitsPerPixel);
            y = (int)Math.Round(DeviceHeight / 2.0 - (mapPoint.Y - m_centerY) / m_unitsPerPixel);
        }

        /// <summary>Map distance of a distance in points (1/72 inch) on the screen.</summary>
        public double FromPoints(double points)
        {
            return points * Resolution / 72.0 * m_unitsPerPixel;
        }

        private static IEnvelope Envelope(double xMin, double yMin, double xMax, double yMax)
        {
            IEnvelope envelope = new EnvelopeClass();
            envelope.XMin = xMin;
            envelope.YMin = yMin;
            envelope.XMax = xMax;
            envelope.YMax = yMax;
            return envelope;
        }
    }
}
