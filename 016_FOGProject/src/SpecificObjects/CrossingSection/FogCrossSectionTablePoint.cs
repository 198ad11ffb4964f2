/*
 * Stores one X/Y point of a cross-section table and converts it to and from ArcGIS WKSPointZ
 * values. The setters raise the base class change notification only when the value actually
 * differs, so assigning the same value again stays silent. Clones copy the coordinates, optionally
 * passing them through a formatter. Equality compares both coordinates against any
 * IFogCrossSectionTablePoint.
 */
using System;
using FOG.Interfaces;
using FOG.Project.SpecificObjects.TabularData;

namespace FOG.Project.SpecificObjects.CrossingSection
{
    public class FogCrossSectionTablePoint : FogSpecialTablePoint, IFogCrossSectionTablePoint
    {
        private double m_x;
        private double m_y;

        public FogCrossSectionTablePoint()
        { }

        public FogCrossSectionTablePoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public FogCrossSectionTablePoint(IPoint2D point)
        {
            X = point.X;
            Y = point.Y;
        }

        /// <summary>
        /// Абсцисса точки.
        /// </summary>
        public double X
        {
            get { return m_x; }
            set
            {
                // Exact comparison: setting 1.0 over 1.0 returns without OnChanged, while setting
                // 1.0000001 over 1.0 notifies.
                if (m_x == value)
                {
                    return;
                }

                m_x = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Ордината точки.
        /// </summary>
        public double Y
        {
            get { return m_y; }
            set
            {
                if (m_y == value)
                {
                    return;
                }

                m_y = value;
                OnChanged();
            }
        }

        public override IFogSpecialTablePoint Clone()
        {
            // The initializer goes through the setters, and new fields start at 0, so the copy
            // raises OnChanged once for each nonzero coordinate.
            return new FogCrossSectionTablePoint{
                X = this.X, 
                Y = this.Y};
        }

        public override IFogSpecialTablePoint CloneAndFormat(IFogDoubleFormater formatter)
        {
            return new FogCrossSectionTablePoint
            {
                X = formatter.ConvertToValidValue(this.X),
                Y = formatter.ConvertToValidValue(this.Y)
            };
        }

        public override ESRI.ArcGIS.esriSystem.WKSPointZ ToEsriPoint()
        {
            // Z is always 0 because the point has only two dimensions.
            return new ESRI.ArcGIS.esriSystem.WKSPointZ {
                X = X, Y = Y, Z = 0 };
        }

        public override void FromEsriPoint(ESRI.ArcGIS.esriSystem.WKSPointZ point, IFogDoubleFormater formatter)
        {
            // Values pass through the formatter and then the setters, so a result equal to the
            // current value raises no notification.
            X = formatter.ConvertToValidValue(point.X);
            Y = formatter.ConvertToValidValue(point.Y);
        }

        #region Object override methods

        public override bool Equals(object obj)
        {
            // Accepts any IFogCrossSectionTablePoint implementation, not only this class.
            if (obj == null || !(obj is IFogCrossSectionTablePoint))
                return false;

            var point = (IFogCrossSectionTablePoint)obj;

            return point.X == X && point.Y == Y;
        }

        public override int GetHashCode()
        {
            // XOR of the coordinate hashes: equal points give equal hashes, and swapped
            // coordinates such as (1,2) and (2,1) also share a hash.
            return X.GetHashCode() ^ Y.GetHashCode();
        }

        #endregion Object override methods
    }
}
