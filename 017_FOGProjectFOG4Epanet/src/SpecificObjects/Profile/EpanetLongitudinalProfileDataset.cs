/*
 * Profile dataset whose common table attributes are the EPANET row descriptions.
 * CreateCompatibleInstance returns another instance of this same type, so copies keep those rows.
 */
using FOG.GraphControls.ConstructPrimitive;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.SpecificObjects.Profile
{
    internal class EpanetLongitudinalProfileDataset : LongitudinalProfileDataset
    {
        public EpanetLongitudinalProfileDataset()
            : base()
        {
            this.CommonTableAttributes = new EpanetProfileTableRowDescriptions();
        }

        protected override ILongitudinalProfileDataset CreateCompatibleInstance()
        {
            return new EpanetLongitudinalProfileDataset();
        }
    }
}
