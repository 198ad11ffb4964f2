/*
 * Collects topology errors in a hash set, so adding the same error twice keeps one copy under the
 * error type's equality. HasErrors becomes true once any error is held.
 */
using System.Collections;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.Topology {

    public class FogTopologyErrors : IFogTopologyErrors {
        private readonly HashSet<IFogTopologyError> m_errors = new HashSet<IFogTopologyError>();

        #region Implementation of IEnumerable

        /// <summary>
        /// Enumerates in hash-set order, which is not insertion order.
        /// </summary>
        public IEnumerator<IFogTopologyError> GetEnumerator() {
            return m_errors.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        #endregion

        #region Implementation of IFogTopologyErrors

        public bool HasErrors {
            get {
                return m_errors.Count > 0;
            }
        }

        #endregion

        public void Add(IFogTopologyError topologyError) {
            m_errors.Add(topologyError);
        }

        /// <summary>
        /// Adds the errors one at a time through Add, so duplicates collapse here too; a null
        /// sequence throws when it is enumerated.
        /// </summary>
        public void Add(IEnumerable<IFogTopologyError> topologyErrors) {
            foreach (IFogTopologyError topologyError in topologyErrors) {
                Add(topologyError);
            }
        }

        public void Remove(IFogTopologyError topologyError) {
            m_errors.Remove(topologyError);
        }

        public void Clear() {
            m_errors.Clear();
        }
    }

}
