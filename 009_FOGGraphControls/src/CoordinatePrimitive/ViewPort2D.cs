using System;
using System.Drawing;
using FOG.GraphControls.AxisArea;
using FOG.Interfaces;
using FOG.GraphControls.CoordinatePrimitive;

namespace FOG.GraphControls.CoordinatePrimitive
{
    /// <summary>
    /// Maps a physical data window onto a device pixel rectangle. The two ratios m_deltaX and
    /// m_deltaY are physical units per pixel and are refreshed whenever the device port or the
    /// physical window changes.
    /// </summary>
    public sealed class ViewPort2D : IViewPort2D, IViewPortDeviceConverter
    {
        #region Constructors

        public ViewPort2D()
            : this(new Domain2D(DEFAULT_PHYSICAL_PORT.MinX, DEFAULT_PHYSICAL_PORT.MinY, DEFAULT_PHYSICAL_PORT.SizeX, DEFAULT_PHYSICAL_PORT.SizeY), DEFAULT_DEVICE_PORT)
        {
        }

        /// <summary>
        /// The constructor computes the ratios m_deltaX and m_deltaY from the given ports.
        /// </summary>
        public ViewPort2D(IDomain2D physicalPort, Rectangle devicePort)
        {
            m_physicalPort = physicalPort;
            m_devicePort = NormRect(devicePort);
            // Size limits are on by default, and nothing shown turns them off.
            IsRestrictionUsed = true;
            RecalculatePhysicalToDeviceRatio();
        }

        #endregion

        #region Static Fields and Constants

        private Rectangle m_devicePort = Rectangle.Empty;
        private IDomain2D m_physicalPort;
        private bool m_isNeedRecalcMarks = true;
        private double m_deltaX;
        private double m_deltaY;

        #endregion

        public static Rectangle DefaultDevicePort
        {
            get
            {
                return DEFAULT_DEVICE_PORT;
            }
        }
        public static IDomain2D DefaultPhysicalPort
        {
            get
            {
                // a copy: the view ports that take it zoom and extend it in place
                return new Domain2D(DEFAULT_PHYSICAL_PORT);
            }
        }

        private static readonly Rectangle DEFAULT_DEVICE_PORT = new Rectangle(0, 0, 100, 100);

        private static readonly IDomain2D DEFAULT_PHYSICAL_PORT = new Domain2D(0.0, 0.0, 100.0, 100.0);

        /// <summary>
        /// Returns a rectangle with non-negative width and height covering the same area. For
        /// example, X=10, Width=-4 becomes X=6, Width=4.
        /// </summary>
        public static Rectangle NormRect(Rectangle rect)
        {
            var normedRect = new Rectangle();

            if (rect.Width < 0)
            {
                normedRect.X = rect.X + rect.Width;
                normedRect.Width = -rect.Width;
            }
            else
            {
                normedRect.X = rect.X;
                normedRect.Width = rect.Width;
            }

            if (rect.Height < 0)
            {
                normedRect.Y = rect.Y + rect.Height;
                normedRect.Height = -rect.Height;
            }
            else
            {
                normedRect.Y = rect.Y;
                normedRect.Height = rect.Height;
            }
            return normedRect;
        }

        #region IViewPortDeviceConverter Members

        public bool IsTimeAxisX { get; set; }
        public bool IsTimeAxisY { get; set; }
        /// <summary>
        /// Окно устройства
        /// </summary>
        public Rectangle DevicePort
        {
            get
            {
                // Reading the port never yields an empty rectangle. An empty port falls back to
                // the default 100 by 100 pixels.
                if (m_devicePort.IsEmpty)
                {
                    m_devicePort = DefaultDevicePort;
                }
                return m_devicePort;
            }
            set
            {
                m_devicePort = NormRect(value);
                if (m_devicePort.IsEmpty)
                {
                    m_devicePort = DefaultDevicePort;
                }
                // Marks and ratios must be refreshed together. Otherwise the axis labels would
                // describe the old scale.
                m_isNeedRecalcMarks = true;
                RecalculatePhysicalToDeviceRatio();
            }
        }
        /// <summary>
        /// Физическое окно
        /// </summary>
        public IDomain2D PhysicalPort
        {
            get { return m_physicalPort; }
            set
            {
                // While no physical port has been set, this setter ignores every assignment. A
                // null or empty value keeps the current window but still recalculates the ratios.
                if (m_physicalPort != null)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        m_physicalPort = GetRestriction(value);
                    }
                    m_isNeedRecalcMarks = true;
                    RecalculatePhysicalToDeviceRatio();
                }
            }
        }

        public ISignedAxisMarkArray SignedAxisMarkX { get { return m_signedAxisMarkX; } }

        private readonly ISignedAxisMarkArray m_signedAxisMarkX = new SignedAxisMarkArray();

        private const int DEFAULT_AMOUNT_OF_MARKS_ON_AXIS = 10;

        public IAxisMarkArray AxisMarkX { get { return m_axisMarkX; } }

        private readonly IAxisMarkArray m_axisMarkX = new AxisMarkArray();

        public IFogTimeInfoConverter TimeInfoConverter { get; set; }

        /// <summary>
        /// Regenerates the X and Y axis marks and keeps each axis's recommended mark count for the
        /// next call. The Y axis is passed true, and X false, as the orientation flag.
        /// </summary>
        public void GenerateMarks(ISimpleDrawer simpleDrawer, Font fontX, Font fontY, string textX, string textY)
        {
            try
            {
                if (IsTimeAxisX)
                {                    
                    m_recommendedXMarksAmount = m_labelStrategy.GenerateTimeMark(
                        simpleDrawer, fontX, ViewPortX,
                        m_signedAxisMarkX,
                        m_axisMarkX,
                        m_recommendedXMarksAmount,
                        false,
                        TimeInfoConverter, textX);
                }
                else
                {
                    m_recommendedXMarksAmount = m_labelStrategy.GenerateMarks(simpleDrawer, fontX, ViewPortX,
                        m_signedAxisMarkX,
                        m_axisMarkX,
                        m_recommendedXMarksAmount,
                        false, textX);
                }
                if (IsTimeAxisY)
                {                    
                    m_recommendedYMarksAmount = m_labelStrategy.GenerateTimeMark(
                        simpleDrawer, fontY, ViewPortY,
                        m_signedAxisMarkY,
                        m_axisMarkY,
                        m_recommendedYMarksAmount, true, TimeInfoConverter, textY);
                }
                else
                {
                    m_recommendedYMarksAmount = m_labelStrategy.GenerateMarks(simpleDrawer, fontY, ViewPortY,
                        m_signedAxisMarkY,
                        m_axisMarkY,
                        m_recommendedYMarksAmount, true, textY);
                }
                m_isNeedRecalcMarks = false;
            }
            catch (Exception)
            {
                m_isNeedRecalcMarks = false;
            }
        }

        /// <summary>
        /// Одномерное проеции длины (ширины)
        /// </summary>
        public IViewPort1D ViewPortX
        {
            get
            {
                IViewPort1D result;
                try
                {
                    // ViewPort1D is rebuilt on every read from the current ports. Any exception,
                    // for example a null PhysicalPort, gives a fixed 0 to 100 mapping instead.
                    result = new ViewPort1D(PhysicalPort.MinX, PhysicalPort.SizeX, DevicePort.X, DevicePort.Width);
                }
                catch
                {
                    result = new ViewPort1D(0.0, 100.0, 0, 100);
                }
                return result;
            }
        }

        /// <summary>
        /// Одномерное проеции высоты
        /// </summary>
        public IViewPort1D ViewPortY
        {
            get
            {
                IViewPort1D result;
                try
                {
                    // Y uses the Reverse direction because screen Y grows downward while physical
                    // Y grows upward.
                    result = new ViewPort1D(PhysicalPort.MinY, PhysicalPort.SizeY, DevicePort.Y, DevicePort.Height, TypeViewPortDirection.Reverse);
                }
                catch
                {
                    result = new ViewPort1D(0.0, 100.0, 0, 100, TypeViewPortDirection.Reverse);
                }
                return result;
            }
        }

        /// <summary>
        /// Добавлят точку в область видимости
        /// </summary>
        /// <param name="point2D">Точка</param>
        public void AddToVisiblePort(IPoint2D point2D)
        {
            if (point2D != null)
            {
                // The physical port is widened in place, so m_deltaX and m_deltaY are
                // recalculated here as well.
                PhysicalPort.UnionWith(point2D);
                m_isNeedRecalcMarks = true;
                RecalculatePhysicalToDeviceRatio();
            }
        }
        /// <summary>
        /// Добавлят область в область видимости
        /// </summary>
        /// <param name="domain2D">Область</param>
        public void AddToVisiblePort(IDomain2D domain2D)
        {
            if (domain2D != null)
            {
                PhysicalPort.UnionWith(domain2D);
                m_isNeedRecalcMarks = true;
                RecalculatePhysicalToDeviceRatio();
            }
        }

        /// <summary>
        /// Проверяет, находится ли точка в физической области видимости
        /// </summary>
        /// <param name="point">точка на физической плоскости</param>
        /// <returns>Возвращает True, если точка находится в области видимости, False в противном случае.</returns>
        public bool IsVisibleInPhysical(IPoint2D point)
        {
            return PhysicalPort.Contains(point);
        }

        /// <summary>
        /// Проверяет, находится в области видимости
        /// </summary>
        /// <param name="point">Точка в User Space</param>
        /// <returns>Возвращает True, если точка находится в области устройства, False в противном случае.</returns>
        public bool IsVisibleInDevice(Point point)
        {
            return DevicePort.Contains(point);
        }

        /// <summary>
        /// Конвертирует физические координаты точки в экранные координаты
        /// </summary>
        /// <param name="point">Точка в физическом пространстве</param>
        /// <returns>Возвращает точку в экранной системе координат</returns>
        public Point ConvertToDevice(IPoint2D point)
        {
            if (point == null)
            {
                return Point.Empty;
            }
            return new Point(ConvertToDeviceX(point.X), ConvertToDeviceY(point.Y));
        }
        /// <summary>
        /// Конвертирует физические координаты точки в экранные координаты
        /// </summary>
        /// <param name="x">Координата х в физическом пространстве</param>
        /// <param name="y">Координата y в физическом пространстве</param>
        /// <returns>Возвращает точку в экранной системе координат</returns>
        public Point ConvertToDevice(double x, double y)
        {
            return new Point(ConvertToDeviceX(x), ConvertToDeviceY(y));
        }
        /// <summary>
        /// Конвертирует Physical Space координаты области в пиксельные координаты
        /// </summary>
        /// <param name="domain">Область в физическом пространстве</param>
        /// <returns>Возвращает область в User Space</returns>
        public Rectangle ConvertToDevice(IDomain2D domain)
        {
            Rectangle result = Rectangle.Empty;
            if (domain != null)
            {
                result = new Rectangle(ConvertToDeviceX(domain.MinX), ConvertToDeviceY(domain.MinY),
                    ConvertToDeviceIntervalX(domain.SizeX), ConvertToDeviceIntervalY(domain.SizeY));
            }
            // The device height is negative, because ConvertToDeviceIntervalY flips the sign, so
            // NormRect moves Y up to the top edge. For example, MinY at pixel 80 with a height of
            // -30 becomes Y=50, Height=30.
            return NormRect(result);
        }
        /// <summary>
        /// Конвертирует Physical Space координаты в пиксельные координаты абсциссы.
        /// </summary>
        /// <param name="pointX">Координата х в физическом пространстве</param>
        /// <returns>Возвращает координату по оси X в экранной системе координат</returns>
        public int ConvertToDeviceX(double pointX)
        {
            int result;
            try
            {
                // (int) truncates toward zero, not down. If m_deltaX is zero the double division
                // yields infinity or NaN rather than throwing, so the catch does not cover that
                // case.
                result = (int)((pointX - PhysicalPort.MinX) / m_deltaX + DevicePort.Left);
            }
            catch
            {
                result = 0;
            }
            return result;
        }
        /// <summary>
        /// Конвертирует Physical Space координаты в пиксельные координаты ординаты.
        /// </summary>
        /// <param name="pointY">Координата y в физическом пространстве</param>
        /// <returns>Возвращает координату по оси Y в экранной системе координат</returns>
        public int ConvertToDeviceY(double pointY)
        {
            int result;
            try
            {
                // Y is measured up from the bottom of the device port. A point at MinY lands on
                // Top+Height, which is the Bottom row.
                result = DevicePort.Height - (int)((pointY - PhysicalPort.MinY) / m_deltaY) + DevicePort.Top;
            }
            catch
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Конвертация физического интервала по оси X в интервал устройства
        /// </summary>
        /// <param name="pointX">Интервал</param>
        public int ConvertToDeviceIntervalX(double pointX)
        {
            try
            {
                return (int)(pointX / m_deltaX);
            }
            catch
            {
                return 0;
            }
        }
        public int ConvertToDeviceIntervalY(double pointY)
        {
            try
            {
                // The result is negated because a positive physical height runs upward on screen,
                // toward smaller pixel Y.
                return -(int)(pointY / m_deltaY);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Конвертирует Device Space пиксельные координаты области в физические координаты
        /// </summary>
        /// <param name="rect">Область в пиксельном пространстве</param>
        /// <returns>Возвращает область с минимальной и максимальной x- и y-координатами в физическом пространстве</returns>
        public IDomain2D ConvertToPhysical(Rectangle rect)
        {
            // The result is built from Y at rect.Y, the top edge, with a negative height, because
            // ConvertToPhysicalIntervalY flips the sign.
            return new Domain2D(ConvertToPhysicalX(rect.X), ConvertToPhysicalY(rect.Y),
                ConvertToPhysicalIntervalX(rect.Width), ConvertToPhysicalIntervalY(rect.Height));
        }
        public IPoint2D ConvertToPhysical(Point point)
        {
            return new Point2D(ConvertToPhysicalX(point.X), ConvertToPhysicalY(point.Y));
        }
        public double ConvertToPhysicalX(int pointX)
        {
            double result;
            try
            {
                result = PhysicalPort.MinX + m_deltaX * (pointX - DevicePort.Left);
            }
            catch
            {
                result = PhysicalPort.MinX;
            }
            return result;
        }
        public double ConvertToPhysicalY(int pointY)
        {
            double result;
            try
            {
                // This is the inverse of ConvertToDeviceY. For example, with Bottom=100, MinY=0
                // and deltaY=0.5, pixel 60 maps to 20.
                result = PhysicalPort.MinY + m_deltaY * (DevicePort.Bottom - pointY);
            }
            catch
            {
                result = PhysicalPort.MinY;
            }

            return result;

        }
        public double ConvertToPhysicalIntervalX(int pointX)
        {
            return m_deltaX * pointX;
        }
        public double ConvertToPhysicalIntervalY(int pointY)
        {
            return -m_deltaY * pointY;
        }

        /// <summary>
        /// Масштабирование области
        /// </summary>
        /// <param name="alpha">Коэффициент масштабирования</param>
        public bool Zoom(double alpha)
        {
            return AfterPhysicalChange(PhysicalPort.Zoom(alpha));
        }
        /// <summary>
        /// Масштабирование по горизонтальной оси
        /// </summary>
        /// <param name="alpha">Коэффициент масштабирования</param>
        public bool ZoomX(double alpha)
        {
            return AfterPhysicalChange(PhysicalPort.ZoomX(alpha));
        }
        /// <summary>
        /// Масштабирование по вертикальной оси
        /// </summary>
        /// <param name="alpha">Коэффициент масштабирования</param>
        public bool ZoomY(double alpha)
        {
            return AfterPhysicalChange(PhysicalPort.ZoomY(alpha));
        }

        /// <summary>
        /// Приближение к области
        /// </summary>
        /// <param name="domain2D">Область</param>
        public bool ZoomIn(IDomain2D domain2D)
        {
            if (domain2D == null)
            {
                return false;
            }
            return AfterPhysicalChange(PhysicalPort.ZoomIn(domain2D));
        }
        /// <summary>
        /// Растяжение области
        /// </summary>
        /// <param name="domain2D">Область</param>
        public bool ZoomOut(IDomain2D domain2D)
        {
            if (domain2D == null)
            {
                return false;
            }
            return AfterPhysicalChange(PhysicalPort.ZoomOut(domain2D));
        }

        public bool ZoomToSize(ISize2D size)
        {
            if (size == null)
            {
                return false;
            }
            return AfterPhysicalChange(PhysicalPort.ZoomToSize(size));
        }

        /// <summary>
        /// Сдвиг области
        /// </summary>
        /// <param name="from">Начало</param>
        /// <param name="to">Конец</param>
        public bool Scale(IPoint2D from, IPoint2D to)
        {
            if (from == null || to == null)
            {
                return false;
            }
            return AfterPhysicalChange(PhysicalPort.Translate(from, to));
        }

        private bool AfterPhysicalChange(bool changed)
        {
            m_isNeedRecalcMarks = true;
            RecalculatePhysicalToDeviceRatio();
            return changed;
        }

        public override string ToString()
        {
            return string.Format("Device port: {0}, Physical port: {1}", DevicePort, PhysicalPort);
        }

        public ISignedAxisMarkArray SignedAxisMarkY
        {
            get
            {
                return m_signedAxisMarkY;
            }
        }
        private readonly ISignedAxisMarkArray m_signedAxisMarkY = new SignedAxisMarkArray();
        public IAxisMarkArray AxisMarkY
        {
            get
            {
                return m_axisMarkY;
            }
            set
            {
                m_axisMarkY = value;
                m_isNeedRecalcMarks = true;
            }
        }
        private IAxisMarkArray m_axisMarkY = new AxisMarkArray();

        private readonly LabelStrategy m_labelStrategy = new LabelStrategy();
        private int m_recommendedXMarksAmount = DEFAULT_AMOUNT_OF_MARKS_ON_AXIS;
        private int m_recommendedYMarksAmount = DEFAULT_AMOUNT_OF_MARKS_ON_AXIS;

        #endregion

        private bool IsRestrictionUsed { get; set; }

        private const double MAX_SIDE_PHYSICAL_PORT = 1e+12; // 10^12
        private const double MIN_SIDE_PHYSICAL_PORT = 0.001; // 10^-3

        /// <summary>
        /// Clamps each side to the range 0.001 to 1e12. The maximum clamp writes into the caller's
        /// domain object. A side below the minimum is set to twice the minimum, 0.002, which keeps
        /// the min corner fixed, so there is no zero or near-zero divisor later.
        /// </summary>
        private IDomain2D GetRestriction(IDomain2D domain)
        {
            if (IsRestrictionUsed)
            {
                if (domain.SizeX > MAX_SIDE_PHYSICAL_PORT)
                {
                    domain.SizeX = MAX_SIDE_PHYSICAL_PORT;
                }
                if (domain.SizeY > MAX_SIDE_PHYSICAL_PORT)
                {
                    domain.SizeY = MAX_SIDE_PHYSICAL_PORT;
                }
                IDomain2D result = new Domain2D(domain.MinX, domain.MinY, domain.SizeX, domain.SizeY);
                if (result.SizeX < MIN_SIDE_PHYSICAL_PORT)
                {
                    result.SizeX = 2 * MIN_SIDE_PHYSICAL_PORT;
                }
                if (result.SizeY < MIN_SIDE_PHYSICAL_PORT)
                {
                    result.SizeY = 2 * MIN_SIDE_PHYSICAL_PORT;
                }
                return result;
            }
            return domain;
        }

        private void RecalculatePhysicalToDeviceRatio()
        {
            #region Check required environment
            if (m_physicalPort == null)
            {
                m_physicalPort = new Domain2D(DEFAULT_PHYSICAL_PORT.MinX, DEFAULT_PHYSICAL_PORT.MinY, DEFAULT_PHYSICAL_PORT.SizeX, DEFAULT_PHYSICAL_PORT.SizeY);
            }
            // A zero width or height would make the ratios infinite, so the default device port is
            // used instead. The branches below that fall back to 1 therefore never run.
            if (m_devicePort.IsEmpty || m_devicePort.Width == 0 || m_devicePort.Height == 0)
            {
                m_devicePort = DefaultDevicePort;
            }
            #endregion

            if (DevicePort.Width != 0)
            {
                // The ratio is physical units per pixel. For example, a window 500 wide over 250
                // pixels gives 2.0.
                m_deltaX = PhysicalPort.SizeX / DevicePort.Width;
            }
            else
            {
                m_deltaX = 1;
            }
            if (DevicePort.Height != 0)
            {
                m_deltaY = PhysicalPort.SizeY / DevicePort.Height;
            }
            else
            {
                m_deltaY = 1;
            }
        }
    }
}
