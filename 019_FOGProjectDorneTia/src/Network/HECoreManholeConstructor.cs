/*
 * Creates manholes with a custom buffer initializer and writes level attributes directly into the
 * feature buffer. Prototype values are copied first, so the level assignments that follow override
 * them. Where no value exists, levels are set to 0.0 rather than null.
 */
namespace FOG.Project.DorneTia.Network
{
    using ESRI.ArcGIS.Geodatabase;
    using FOG.Interfaces;
    using FOG.Project.DorneTia.Network.Construction;
    using FOG.Project.Network;
    using FOG.Project.Network.Construction;

    public class HeCoreManholeConstructor
        : FogManholeConstructor
    {
        public HeCoreManholeConstructor(IFogExtension extension)
            : base(extension)
        {
            // Replaces the base initializer, so later buffer initialization uses the rules of
            // HeCoreNewManholeBufferInitializer.
            base.ManholeBufferInitializer = new HeCoreNewManholeBufferInitializer();
        }

        #region Protected methods

        protected override void CreateManhole(
            IFeatureBuffer featureBuffer,
            IFogElement manholeElement,
            INewManholeParameters parameters)
        {
            if (parameters.ManholePrototype != null)
            {
                // Copied before the level assignments below so that those assignments take
                // precedence over the prototype's values.
                parameters.ManholePrototype.ToRowBuffer(featureBuffer);
            }

            if (parameters.ManholePrototype == null)
            {
                manholeElement.SetRowValue(
                    featureBuffer,
                    StructureConstants.Manholes.TOP_LEVEL,
                    0.0);

                manholeElement.SetRowValue(
                    featureBuffer,
                    StructureConstants.Manholes.TOP_STATUS,
                    (short)fogMeasurementTypes.Initial);
            }

            bool strictBottomLevel = !double.IsNaN(parameters.Level);

            // Unlike the initializer, an explicit level is written without comparing it to the
            // buffer. With no prototype and a Level of 12.5, the buffer gets bottom 12.5 Strict
            // and top 0.0 Initial. With a prototype and a NaN Level, the prototype's values stay.
            if (strictBottomLevel ||
                parameters.ManholePrototype == null)
            {
                manholeElement.SetRowValue(
                    featureBuffer,
                    StructureConstants.Manholes.BOTTOM_LEVEL,
                    strictBottomLevel ? (double?)parameters.Level : 0.0);

                manholeElement.SetRowValue(
                    featureBuffer,
                    StructureConstants.Manholes.BOTTOM_STATUS,
                    strictBottomLevel ? (short)fogMeasurementTypes.Strict : (short)fogMeasurementTypes.Initial);
            }
        }

        #endregion
    }
}
