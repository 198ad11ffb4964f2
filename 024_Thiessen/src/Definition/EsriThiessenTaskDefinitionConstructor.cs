using System;
using Thiessen.CoreGeometry;

namespace Thiessen.Definition
{
    /// <summary>
    /// Makes the task definition of a catchment polygon; subclasses add the lines.
    /// </summary>
    public class EsriThiessenTaskDefinitionConstructor
    {
        public IEnginePolygon CatchmentPolygon { get; set; }

        public ExtendedThiessenForLineConstructionOptions Options { get; set; }

        /// <summary>
        /// The catchment polygon is copied into the calculation spatial reference; the caller's
        /// polygon stays as it is.
        /// </summary>
        protected ExternalThiessenTaskDefinition Construct()
        {
            if (CatchmentPolygon == null)
            {
                throw new InvalidOperationException("Catchment polygon is not specified");
            }

            if (Options == null)
            {
                throw new InvalidOperationException("Options are not specified");
            }

            IEnginePolygon polygonForCalculations = CatchmentPolygon.CreateClone<IEnginePolygon>();
            polygonForCalculations.Project(Options.CalculationSpatialReference);
            return new ExternalThiessenTaskDefinition
            {
                Options = Options,
                CatchmentPolygonForCalculations = polygonForCalculations
            };
        }
    }
}
