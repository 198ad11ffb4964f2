/*
 * Settable holder for a manhole to create and its prototype manhole reference.
 */
using FOG.Interfaces;

namespace FOG.Project.Network.Construction
{
    public class FogNewManholeSource : INewManholeSource
    {
        public IManholeToCreate ManholeToCreate { get; set; }
        public IExistingManholeReference ManholePrototype { get; set; }
    }
}
