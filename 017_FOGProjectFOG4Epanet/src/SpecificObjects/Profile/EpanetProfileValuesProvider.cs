/*
 * Profile values provider that adds nothing to LongitudinalProfileValuesProvider; it only passes
 * the structure to the base constructor.
 */
using FOG.GraphControls;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.SpecificObjects.Profile
{
    internal class EpanetProfileValuesProvider : LongitudinalProfileValuesProvider
    {
        public EpanetProfileValuesProvider(IFogStructure fogStructure)
            : base(fogStructure)
        {
        }
    }
}
