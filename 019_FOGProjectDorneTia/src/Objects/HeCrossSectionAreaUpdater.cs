/*
 * Fills in a pipe's cross-section area only when it is missing or zero. The area comes from
 * AreaCalculator and is written to the row buffer. When the buffer is a feature with an OID, the
 * area is also written to the fog object returned for that OID, so both copies match. PipeElement
 * and AreaCalculator must be set before use.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.Objects;

namespace FOG.Project.DorneTia.Objects
{
    public class HeCrossSectionAreaUpdater
    {
        public IFogElement PipeElement { get; set; }
        public IHeCrossSectionAreaCalculator AreaCalculator { get; set; }

        public void UpdateCrossSectionArea(IRowBuffer pipeRowBuffer)
        {
            double? area = PipeElement.GetNullableRowValue<double>(pipeRowBuffer, HeStructureConstants.Pipes.CROSS_SECTION_AREA);

            // Example: a stored area of 3.2 is left alone, while null or 0 triggers recalculation.
            if (!area.HasValue || area == 0)
            {
                IFogObject fogPipeObject = null;
                // Only a feature with an OID can be matched to a fog object; other row buffers
                // skip that step.
                if ((pipeRowBuffer is IFeature) && ((IFeature)pipeRowBuffer).HasOID)
                {
                    fogPipeObject = PipeElement.FogObjectGroup.FindObjectAmongAlreadyRequested(((IFeature) pipeRowBuffer).OID);
                }

                area = AreaCalculator.GetArea(pipeRowBuffer);

                if (fogPipeObject != null)
                {
                    fogPipeObject.SetValue(HeStructureConstants.Pipes.CROSS_SECTION_AREA, area);
                }

                PipeElement.SetRowValue(pipeRowBuffer, HeStructureConstants.Pipes.CROSS_SECTION_AREA, area);
            }
        }
    }
}
