/*
 * A grid index of IThiessenLine items with a cell edge length of 250 instead of the default 100.
 */
using Thiessen.Utilities;

namespace Thiessen.Definition
{
    public class SimpleThiessenLineSpatialIndex : ThiessenSimpleSpatialIndex<IThiessenLine>
    {
        public SimpleThiessenLineSpatialIndex() : base(250) { }
    }
}
