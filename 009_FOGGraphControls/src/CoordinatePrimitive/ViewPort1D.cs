/*
 * Converts coordinates both ways between a physical range of doubles and an integer device range,
 * forward or reversed. Each constructor stores both ranges and then calls ReCalcDelta, which
 * caches how many physical units one device unit spans. All four conversion methods read that
 * cached ratio, so it has to be recomputed whenever a range's size changes.
 */
using System;
using FOG.Interfaces;

namespace FOG.GraphControls.CoordinatePrimitive
{
    class ViewPort1D : IViewPort1D
    {
        /// <summary>
        /// The ratio does not depend on direction, so this can be switched between conversions
        /// without recomputing anything.
        /// </summary>
        public TypeViewPortDirection TypeViewPort;
        private readonly Interval1D m_deviceInterval;
        private IDomain1D m_physicalInterval;
        /// <summary>
        /// Physical units per device unit.
        /// </summary>
        private double m_deltaX;

        public ViewPort1D()
        {
            TypeViewPort = TypeViewPortDirection.Forward;
            m_physicalInterval = new Domain1D();
            m_deviceInterval = new Interval1D();
            ReCalcDelta();
        }

        /// <summary>
        /// Keeps the caller's domain and interval objects themselves, so later edits to either one
        /// are seen by conversions, but the ratio is not updated.
        /// </summary>
        public ViewPort1D(IDomain1D physicalInterval, Interval1D deviceInterval, TypeViewPortDirection typeViewPort)
        {
            TypeViewPort = typeViewPort;
            m_physicalInterval = physicalInterval;
            m_deviceInterval = deviceInterval;
            ReCalcDelta();
        }

        public ViewPort1D(IDomain1D physicalInterval, Interval1D deviceInterval)
            : this(physicalInterval, deviceInterval, TypeViewPortDirection.Forward)
        {
        }

        public ViewPort1D(double min, double size, int location, int width, TypeViewPortDirection typeViewPort)
        {
            TypeViewPort = typeViewPort;
            m_physicalInterval = new Domain1D(min, size);
            m_deviceInterval = new Interval1D(location, width);
            ReCalcDelta();
        }

        public ViewPort1D(double min, double size, int location, int width)
            : this(min, size, location, width, TypeViewPortDirection.Forward)
        {
        }

        /// <summary>
        /// The PhysicalInterval accessor
        /// </summary>
        public IDomain1D PhysicalInterval
        {
            get
            {
                // Returns the stored object itself, so resizing it in place leaves the ratio
                // stale; assign it back through the setter to refresh it.
                return m_physicalInterval;
            }
            set
            {
                m_physicalInterval = value;
                ReCalcDelta();
            }
        }

        private void ReCalcDelta()
        {
            // Example: a physical size of 100 over a device width of 200 gives 0.5. The division
            // is done in double, so a device size of 0 gives infinity or NaN and does not throw.
            m_deltaX = (m_physicalInterval.SizeX) / (m_deviceInterval.Size);
        }

        public bool IsVisibleInPhysical(double point)
        {
            return ((m_physicalInterval.MinX <= point) && (m_physicalInterval.MaxX >= point));
        }

        public bool IsVisibleInDevice(int point)
        {
            // Inclusive at both ends: location 10 and size 200 accept 10 through 210.
            return ((m_deviceInterval.Location <= point) && (!((m_deviceInterval.Location + m_deviceInterval.Size) < point)));
        }

        public int ConvertToDevice(double point)
        {
            int result = 0;
            switch (TypeViewPort)
            {
                case TypeViewPortDirection.Forward:
                    // With MinX 0, a ratio of 0.5 and location 10, point 25 becomes 25 / 0.5 + 10
                    // = 60; the cast truncates toward zero.
                    result = ((int)((point - m_physicalInterval.MinX) / m_deltaX) + m_deviceInterval.Location);
                    break;

                case TypeViewPortDirection.Reverse:
                    // The same point is mirrored across the device width: 200 - 50 + 10 = 160.
                    result = (m_deviceInterval.Size - (int)((point - m_physicalInterval.MinX) / m_deltaX) + m_deviceInterval.Location);
                    break;
            }

            return result;
        }

        public double ConvertToPhysical(int point)
        {
            // This is also the result for any direction value other than the two handled, or when
            // anything inside throws.
            double result = m_physicalInterval.MinX;
            try
            {
                switch (TypeViewPort)
                {
                    case TypeViewPortDirection.Forward:
                        result = m_physicalInterval.MinX + m_deltaX * (point - m_deviceInterval.Location);
                        break;

                    case TypeViewPortDirection.Reverse:
                        // The inverse of the reversed mapping: device 160 gives 100 - 0.5 * 150 =
                        // 25 when MaxX is 100.
                        result = m_physicalInterval.MaxX - (m_deltaX) * (point - m_deviceInterval.Location);
                        break;
                }
            }
            catch (Exception)
            {
                result = m_physicalInterval.MinX;
            }

            return result;
        }

        public double ConvertToPhysicalInterval(int point)
        {
            double result = 0;
            try
            {
                switch (TypeViewPort)
                {
                    case TypeViewPortDirection.Forward:
                        // Converts a distance, not a position, so no location offset is applied:
                        // 40 device units give 20, or -20 when reversed.
                        result = m_deltaX * point;
                        break;

                    case TypeViewPortDirection.Reverse:
                        result = -(m_deltaX) * (point);
                        break;
                }
            }
            catch (Exception)
            {
                result = 0;
            }

            return result;
        }

        public int ConvertToDeviceInterval(double point)
        {
            int result = 0;
            try
            {
                switch (TypeViewPort)
                {
                    case TypeViewPortDirection.Forward:
                        // Truncates toward zero, so 20.9 physical units at ratio 0.5 give 41
                        // device units, not 42.
                        result = (int)(point / m_deltaX);
                        break;

                    case TypeViewPortDirection.Reverse:
                        result = -(int)(point / m_deltaX);
                        break;
                }
            }
            catch (Exception)
            {
                result = 0;
            }

            return result;
        }
    }
}
