/*
 * Fills the level attributes of a new manhole feature buffer. Top level and top status are reset
 * only when there is no prototype. Bottom values are overwritten when an explicit level differs
 * from the buffer or when there is no prototype.
 */
namespace FOG.Project.DorneTia.Network.Construction
{
    using ESRI.ArcGIS.Geodatabase;
    using FOG.Interfaces;
    using FOG.Project.Network.Construction;

    public class HeCoreNewManholeBufferInitializer
        : FogNewManholeBufferInitializer
    {
        protected override void FillCustomAttributes(IFeatureBuffer featureBuffer, INewManholeParameters parameters)
        {
            if (parameters.ManholePrototype == null)
            {
                ManholeElement.SetRowValue(featureBuffer, StructureConstants.Manholes.TOP_LEVEL, null);
                ManholeElement.SetRowValue(featureBuffer, StructureConstants.Manholes.TOP_STATUS, (short)fogMeasurementTypes.Initial);
            }

            // A NaN Level means no bottom level was given. With a prototype whose bottom is 100
            // and a Level of 100, nothing changes; with a NaN Level, the prototype's values stay.
            bool strictBottomLevel = !double.IsNaN(parameters.Level);
            if ((strictBottomLevel &&
                 ManholeElement.GetNullableRowValue<double>(featureBuffer, StructureConstants.Manholes.BOTTOM_LEVEL) != parameters.Level) ||
                parameters.ManholePrototype == null)
            {
                // Without a prototype and with a NaN Level, bottom level becomes null and its
                // status Initial. Any explicit level is stored with status Strict.
                ManholeElement.SetRowValue(featureBuffer, StructureConstants.Manholes.BOTTOM_LEVEL, strictBottomLevel ? (double?)parameters.Level : null);
                ManholeElement.SetRowValue(featureBuffer, StructureConstants.Manholes.BOTTOM_STATUS, strictBottomLevel ? (short)fogMeasurementTypes.Strict : (short)fogMeasurementTypes.Initial);
            }
        }
    }
}
