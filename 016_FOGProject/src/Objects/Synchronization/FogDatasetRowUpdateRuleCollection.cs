/*
 * Ordered list of update rules that sessions walk in insertion order, with a way to swap one rule
 * for a subclass.
 */
using System.Collections;
using System.Collections.Generic;

namespace FOG.Project.Objects.Synchronization
{
    public class FogDatasetRowUpdateRuleCollection : IEnumerable<FogDatasetRowUpdateRule>
    {
        public void Add(FogDatasetRowUpdateRule rule)
        {
            m_rowRules.Add(rule);
        }

        public void AddRange(IEnumerable<FogDatasetRowUpdateRule> rules)
        {
            m_rowRules.AddRange(rules);
        }

        /// <summary>
        /// Only the first rule that is a TParent, or derives from it, is replaced by a fresh
        /// TChild; for example, rules [A, B] with Replace&lt;B, C&gt; become [A, C]; if none
        /// matches, TChild is appended.
        /// </summary>
        public void Replace<TParent, TChild>()
            where TParent : FogDatasetRowUpdateRule
            where TChild : TParent, new()
        {
            for (int i = 0; i < m_rowRules.Count; i++)
            {
                FogDatasetRowUpdateRule rule = m_rowRules[i];
                if (rule is TParent)
                {
                    m_rowRules[i] = new TChild();
                    return;
                }
            }

            Add(new TChild());
        }

        public IEnumerator<FogDatasetRowUpdateRule> GetEnumerator()
        {
            return m_rowRules.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private List<FogDatasetRowUpdateRule> m_rowRules = new List<FogDatasetRowUpdateRule>();
    }
}
