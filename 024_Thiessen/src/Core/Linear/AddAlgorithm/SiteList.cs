/*
 * Holds a list of sites with a nearest-site lookup and a bulk group-index update. The default
 * capacity is 50.
 */
using System.Collections.Generic;

namespace Thiessen.Core.Linear.AddAlgorithm {
    internal class SiteList : List<Site> {
        public SiteList() : base(50) { }

        public SiteList(int i) : base(i) { }

        /// <summary>
        /// Scans linearly and keeps the closest site with a non-negative distance. A segment site
        /// counts only when the point lies in its line stripe. Ties keep the earlier site, because
        /// the distance must be strictly smaller. Returns null when the list is empty or no site
        /// qualifies.
        /// </summary>
        public Site FindNearestSite(Point2D point) {
            if (Count == 0) return null;
            var d = 0D;
            Site site = null;
            var first = true;

            foreach (var csite in this) {
                if (csite == null) continue;
                // The first site that passes the distance and stripe checks is the starting
                // candidate.
                var d1 = csite.Distance(point);
                if (d1 < 0.0D || !(first || d1 < d)) continue;
                if (!csite.IsPointSite() &&
                    !ThiessenUtils.IsPointInLineStripe(point, (Line2D)csite.Position)) continue;
                site = csite;
                d = d1;
                first = false;
            }
            return site;
        }

        public void SetGroupIndex(Element element) {
            foreach (var site in this)
                site.SetGroupIndex(element);
        }
    }
}
