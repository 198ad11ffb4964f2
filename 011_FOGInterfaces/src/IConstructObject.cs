/*
 * Selectable, identifiable drawing element with an extent, a load-error mark, and distance and
 * selection tests against a point or a 2D domain.
 */
namespace FOG.Interfaces
{
    public interface IConstructObject : INetworkIdentifiable
    {
        IDomain2D MaxEnvelope { get; set; }

        bool IsLoadError { get; }

        bool IsSelected { get; set; }

        void MarkLoadError();

        void MarkLoadError(bool value);

        IDomain2D GetElementExtent();

        double GetDistance(IPoint2D point2D);

        double GetDistance(IDomain2D domain2D);

        bool UnSelect();

        bool Select();

        bool Select(IPoint2D point2D);

        bool Select(IDomain2D domain2D);
    }
}
