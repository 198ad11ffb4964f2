/*
 * Closes the shared generic sorted point list over FortuneVector for the classic diagrams.
 */
using Thiessen.Core.Shared;
using Thiessen.Core.Classic.Fortune;

namespace Thiessen.Core.Classic.Diagrams
{
    internal sealed class SortedPointsList : SortedPointsList<FortuneVector>
    {
    }
}
