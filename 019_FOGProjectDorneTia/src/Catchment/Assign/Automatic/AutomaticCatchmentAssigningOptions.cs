/*
 * Options for automatically assigning catchments, with the parabolas method as the default and a
 * catchment-specific rule for breaking existing connections.
 */
using FOG.Project.Catchment;

namespace FOG.Project.DorneTia.Catchment.Assign.Automatic {
    public class AutomaticCatchmentAssigningOptions : AutomaticAssigningOptions, IAutomaticCatchmentAssigningOptions {
        public AutomaticCatchmentAssigningOptions() {
            Method = CatchmentAssigningMethod.Parabolas;
        }

        public bool SelectedCatchments { get; set; }
        public CatchmentAssigningMethod Method { get; set; }
        public CatchmentFeatureRelativePosition RelativePosition { get; set; }

        public override bool BreakEachRunoffSourceConnectionsOfScope {
            // True only when removal is requested and connection points are unrestricted or
            // catchments are selection-limited; e.g. RemoveExistingConnections true,
            // SelectedConnectionPoints true, SelectedCatchments false gives false.
            get { return RemoveExistingConnections && (!SelectedConnectionPoints || SelectedCatchments); }
        }
    }
}
