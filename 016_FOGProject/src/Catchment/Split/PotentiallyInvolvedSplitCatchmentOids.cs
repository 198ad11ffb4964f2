/*
 * Keeps, for each runoff area type, a set of existing catchment OIDs. A type counts as involved as
 * soon as it has an entry, even one with an empty set.
 */
using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Project.Objects;

namespace FOG.Project.Catchment.Split
{
    public class PotentiallyInvolvedSplitCatchmentOids
    {
        public void AddPotentiallyInvolvedOid(IFogRunoffSourceAreaType areaType, int oid)
        {
            HashSet<int> oids;
            if (!m_potentiallyInvolvedExistingCatchmentOids.TryGetValue(areaType, out oids))
            {
                m_potentiallyInvolvedExistingCatchmentOids[areaType] = oids = new HashSet<int>();
            }
            // Adding the same OID twice has no effect, because a HashSet ignores duplicates.
            oids.Add(oid);
        }

        public IEnumerable<int> GetPotentiallyInvolvedCatchments(IFogRunoffSourceAreaType areaType)
        {
            HashSet<int> oids = null;
            m_potentiallyInvolvedExistingCatchmentOids.TryGetValue(areaType, out oids);
            // Returns null rather than an empty sequence for a type that was never added or
            // marked.
            return oids;
        }

        public bool IsAreaTypeInvolved(IFogRunoffSourceAreaType areaType)
        {
            return m_potentiallyInvolvedExistingCatchmentOids.ContainsKey(areaType);
        }

        public void MarkAreaTypeAsInvolved(IFogRunoffSourceAreaType areaType)
        {
            // Leaves the OIDs already recorded for the type untouched.
            if (!m_potentiallyInvolvedExistingCatchmentOids.ContainsKey(areaType))
            {
                m_potentiallyInvolvedExistingCatchmentOids[areaType] = new HashSet<int>();
            }
        }

        private readonly Dictionary<IFogRunoffSourceAreaType, HashSet<int>> m_potentiallyInvolvedExistingCatchmentOids =
            new Dictionary<IFogRunoffSourceAreaType, HashSet<int>>();
    }
}
