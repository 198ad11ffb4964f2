/*
 * Profile element updater for the water network. It creates EPANET profile datasets, takes manhole
 * level and status field names from the shared StructureConstants.Manholes, and derives pipe
 * height from the inner diameter.
 */
using FOG.Common;
using FOG.GraphControls;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.SpecificObjects.Profile
{
    internal class EpanetLongitudinalProfileElementUpdater : LongitudinalProfileElementsUpdater
    {
        public override ILongitudinalProfileDataset CreateNewProfileDataset()
        {
            return new EpanetLongitudinalProfileDataset();
        }

        protected override string ManholeBottomLevelFieldName
        {
            get { return FOG.Interfaces.StructureConstants.Manholes.BOTTOM_LEVEL; }
        }

        protected override string ManholeBottomStatusFieldName
        {
            get { return FOG.Interfaces.StructureConstants.Manholes.BOTTOM_STATUS; }
        }

        protected override string ManholeTopLevelFieldName
        {
            get { return FOG.Interfaces.StructureConstants.Manholes.TOP_LEVEL; }
        }

        protected override string ManholeTopStatusFieldName
        {
            get { return FOG.Interfaces.StructureConstants.Manholes.TOP_STATUS; }
        }

        protected override double GetPipeHeight(ESRI.ArcGIS.Geodatabase.IFeature feature)
        {
            // The diameter may be null for a feature, and then the height falls back to 0.5.
            // Otherwise it is divided by 1000, matching the millimetre unit of the diameter
            // profile row, so 200 becomes 0.2.
            double? diam = this.PipeElement.GetNullableRowValue<double>(feature, EpanetStructureConstants.Pipes.INNER_DIAMETER);
            if (!diam.HasValue)
                return 0.5;
            else
                return diam.Value / 1000.0;
        }
    }
}
