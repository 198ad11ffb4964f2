/*
 * Maps between physical coordinates (Double) and device pixels (Int32). IViewPort1D does this
 * along one axis for a physical interval. IViewPort2D combines an X and a Y port with the device
 * rectangle of IViewPortDeviceConverter, and adds time-axis flags, axis marks and zooming.
 * IViewPort2DList keeps view ports under names, together with a general port that
 * RecalculateGeneralViewPort updates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FOG.Interfaces
{
    public interface IViewPort1D
    {
        IDomain1D PhysicalInterval { get; set; }
        Boolean IsVisibleInPhysical(Double point);
        Boolean IsVisibleInDevice(Int32 point);

        /// <summary>
        /// ConvertToDevice returns Int32, so a physical value that falls between pixels comes back
        /// as a whole pixel. ConvertToPhysical goes the other way, from a pixel to a Double.
        /// </summary>
        Int32 ConvertToDevice(Double point);
        Double ConvertToPhysical(Int32 point);

        Double ConvertToPhysicalInterval(Int32 point);
        Int32 ConvertToDeviceInterval(Double point);
    }

    public interface IViewPort2D : IViewPortDeviceConverter
    {
        Boolean IsTimeAxisX { set; get;}
        Boolean IsTimeAxisY { set; get; }
        /// <summary>
        /// PhysicalPort is the physical 2D extent. DevicePort, inherited from
        /// IViewPortDeviceConverter, is the pixel rectangle paired with it.
        /// </summary>
        IDomain2D PhysicalPort { get; set; }
        Boolean IsVisibleInPhysical(IPoint2D point);   
     
        Boolean IsVisibleInDevice(Point point);

        ISignedAxisMarkArray SignedAxisMarkX { get; }
        IAxisMarkArray AxisMarkX { get; }
        IFogTimeInfoConverter TimeInfoConverter { set; get; }

        IViewPort1D ViewPortX { get; }
        IViewPort1D ViewPortY { get; }

        /// <summary>
        /// Takes a drawer, a font for each axis and the axis texts. The marks are exposed through
        /// AxisMarkX/Y and SignedAxisMarkX/Y, and of these only AxisMarkY has a setter.
        /// </summary>
        void GenerateMarks(ISimpleDrawer simpleDrawer, Font fontX, 
            Font fontY, String textX, String textY);

        /// <summary>
        /// Accepts either a single point or a whole domain to add to the visible port.
        /// </summary>
        void AddToVisiblePort(IPoint2D point2D);
        void AddToVisiblePort(IDomain2D domain2D);

        ISignedAxisMarkArray SignedAxisMarkY { get; }
        IAxisMarkArray AxisMarkY { get; set; }

        Point ConvertToDevice(IPoint2D point);
        Point ConvertToDevice(Double x, Double y);

        /// <summary>
        /// Converts a whole physical domain to a device Rectangle; ConvertToPhysical(Rectangle)
        /// does the reverse.
        /// </summary>
        Rectangle ConvertToDevice(IDomain2D domain);

        IDomain2D ConvertToPhysical(Rectangle rect);

        IPoint2D ConvertToPhysical(Point point);
        Double ConvertToPhysicalX(Int32 pointX);
        Double ConvertToPhysicalY(Int32 pointY);

        Double ConvertToPhysicalIntervalX(Int32 pointX);
        Double ConvertToPhysicalIntervalY(Int32 pointY);
        
        /// <summary>
        /// Each zoom and scale call returns a Boolean to the caller. Zoom, ZoomX and ZoomY take a
        /// Double factor, and ZoomIn and ZoomOut take a domain.
        /// </summary>
        Boolean Zoom(Double alpha);
        Boolean ZoomX(Double alpha);
        Boolean ZoomY(Double alpha);

        Boolean ZoomIn(IDomain2D domain2D);
        Boolean ZoomOut(IDomain2D domain2D);
        
        Boolean ZoomToSize(ISize2D size);

        Boolean Scale(IPoint2D from , IPoint2D to);
    }

    /// <summary>
    /// Per-axis device conversions and the device rectangle. IViewPort2D extends this interface, so
    /// every 2D view port also offers these conversions.
    /// </summary>
    public interface IViewPortDeviceConverter
    {
        Int32 ConvertToDeviceX(Double pointX);
        Int32 ConvertToDeviceY(Double pointY);
        
        Int32 ConvertToDeviceIntervalX(Double pointX);
        Int32 ConvertToDeviceIntervalY(Double pointY);

        Rectangle DevicePort { get; set; }
    }

    /// <summary>
    /// IsTimeAxisX, TimeInfoConverter and DevicePort are set-only, so they can be assigned through
    /// this interface but not read back through it.
    /// </summary>
    public interface IViewPort2DList
    {
        IList<IViewPort2D> ViewPorts
        {
            get;
        }
        Int32 Count
        {
            get;
        }
        IViewPort2D GeneralViewPort
        {
            get;
        }
        Boolean IsTimeAxisX { set; }
        IFogTimeInfoConverter TimeInfoConverter { set; }
        Rectangle DevicePort { set; }
        IDomain2dCollection PhysicalPorts { set; get; }       

        /// <summary>
        /// Registers a port under a name, with a flag about recalculation. Ports are then reached
        /// by name or by index, and GetName returns the name at an index.
        /// </summary>
        void AddViewPort(IViewPort2D viewPort, String name, Boolean recalculateViewPort);
        Boolean ContainsName(String name);
        IViewPort2D this[String name]
        {
            get;
        }
        void Clear();
        String GetName(Int32 index);
        IViewPort2D this[Int32 index]
        {
            get;
        }
        /// <summary>
        /// Takes the main port's current and maximum extents together with a collection of maximum
        /// extents.
        /// </summary>
        void SetPhysicalPortsByMain(IDomain2D mainCurrentExtent, IDomain2D mainMaxExtent, IDomain2dCollection maxExtents);
        void RecalculateGeneralViewPort();
    }
}
