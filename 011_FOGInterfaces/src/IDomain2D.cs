/*
 * Describes a rectangular two-dimensional range that can be read and set as separate X and Y
 * numbers, as point and size objects, or as two one-dimensional domains. It also offers
 * containment, union, intersection, zoom and translation operations.
 */
namespace FOG.Interfaces
{
    public interface IDomain2D
    {
        double MinX { get; set; }
        double MinY { get; set; }
        IPoint2D Min { get; set; }
        double SizeX { get; set; }
        double SizeY { get; set; }
        ISize2D Size { get; set; }
        bool IsEmpty { get; }
        double MaxX { get; set; }
        double MaxY { get; set; }
        IPoint2D Max { get; set; }
        double MiddleX { get; set; }
        double MiddleY { get; set; }
        IPoint2D Middle { get; set; }
        double MaxSizeX { get; set; }
        double MaxSizeY { get; set; }
        IPoint2D MaxSize { get; set; }

        IDomain1D DomainX { get; set; }
        IDomain1D DomainY { get; set; }

        /// <summary>
        /// The three Set overloads take the same data in different shapes: raw numbers, a location
        /// with a size, or another domain.
        /// </summary>
        void Set(double pointX, double pointY, double sizeX, double sizeY);
        void Set(IPoint2D location, ISize2D size);
        void Set(IDomain2D domain2D);
        bool Contains(double x, double y);
        bool Contains(IPoint2D point);
        bool Contains(IDomain2D testr);
        /// <summary>
        /// UnionWith overloads take a domain, explicit min and max bounds, or a single point given
        /// as numbers or as an object.
        /// </summary>
        void UnionWith(IDomain2D domain);
        void UnionWith(double minX, double minY, double maxX, double maxY);
        void UnionWith(double x, double y);
        void UnionWith(IPoint2D point);
        bool IsIntersected(IDomain2D domain2D);
        /// <summary>
        /// Every zoom and translate operation returns a bool rather than void.
        /// </summary>
        bool Zoom(double alpha);
        bool ZoomX(double alpha);
        bool ZoomY(double alpha);
        bool ZoomIn(IDomain2D domain2D);
        bool ZoomOut(IDomain2D domain2D);
        bool ZoomToSize(ISize2D size);
        bool Translate(IPoint2D fromPoint, IPoint2D toPoint);
        bool Translate(double intervalX, double intervalY);
    }
}
