/*
 * Bundles the option set for catchment assignment and the option set for site data, each paired
 * with a flag saying whether that set is switched on.
 */
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Catchment.Assign.Automatic {
    public abstract class AutomaticAssigningCommonOptions : IAutomaticAssigningCommonOptions {
        public IAutomaticCatchmentAssigningOptions CatchmentOptions { get; set; }
        public IHeCoreAutomaticSiteAssigningOptions SiteDataOptions { get; set; }

        public bool IsCatchmentOptionsActivated { get; set; }
        public bool IsSiteDataOptionsActivated { get; set; }
    }
}
