using System;
using System.Collections.Generic;
using Thiessen.Construction;
using Thiessen.Construction.Components;
using Thiessen.CoreGeometry;

namespace Thiessen.Definition
{
    /// <summary>
    /// Task as the host hands it over: extended options, the catchment polygon and the lines.
    /// </summary>
    public class ExternalThiessenTaskDefinition : SimplifiedThiessenTaskDefinition
    {
        /// <summary>
        /// The catchment polygon in the calculation spatial reference.
        /// </summary>
        public IEnginePolygon CatchmentPolygonForCalculations { get; set; }

        public override void Validate()
        {
            base.Validate();
            if (!(Options is ExtendedThiessenForLineConstructionOptions))
            {
                throw new InvalidOperationException("Extended options are required");
            }

            if (CatchmentPolygonForCalculations == null)
            {
                throw new InvalidOperationException("Catchment polygon is not specified");
            }
        }

        /// <summary>
        /// The definition the engine works with; the catchment polygon becomes its boundary and
        /// the progress dialog its cancel check, where it offers one.
        /// </summary>
        public IEngineThiessenTaskDefinition ToCoreDefinition()
        {
            var extendedOptions = (ExtendedThiessenForLineConstructionOptions)Options;
            var coreOptions = new CoreThiessenForLineConstructionOptions
            {
                Tolerance = extendedOptions.Tolerance,
                ProgressTemplateMessage = extendedOptions.ProgressTemplateMessage,
                UserCancelValidator = extendedOptions.ProgressDialogManager as FOG.Interfaces.IUserCancelValidator,
                AuxiliaryProgressBar = extendedOptions.AuxiliaryProgressBar
            };

            return new CoreEngineThiessenTaskDefinition
            {
                Options = coreOptions,
                ThiessenLineCollection = ThiessenLineCollection,
                ExcludedOids = ExcludedOids ?? new HashSet<int>(),
                Boundary = ThiessenBoundary.FromPolygon(CatchmentPolygonForCalculations)
            };
        }
    }
}
