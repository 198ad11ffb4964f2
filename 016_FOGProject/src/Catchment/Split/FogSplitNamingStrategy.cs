/*
 * Hands out IDs for the pieces of a split catchment. Call InitializeWithExistingIds once per
 * element, then ResetGenerator per original ID, then GetIdForSplittingResult per piece; calling
 * them out of order leaves m_strategy null.
 */
using System;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Split
{
    /// <summary>
    /// Splits template builders;
    /// </summary>
    public class FogSplitNamingStrategy : IFogSplitNamingStrategy
    {
        public FogSplitNamingStrategy(IFogNamingStrategyFactory namingStrategyFactory)
        {
            m_namingStrategyFactory = namingStrategyFactory;
        }

        public void InitializeWithExistingIds(IFogElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            m_strategy = m_namingStrategyFactory.CreateSequenceNamingStrategy(element);

            // A real ID field limits the length to its column width; an OID ID field gets the
            // fixed value 10000 instead.
            if (!element.Fields.IDField.IsOIDField)
            {
                m_maxIdLength = element.Fields.IDField.ESRIField.Length;
            }
            else
            {
                m_maxIdLength = 10000;
            }
        }

        public void ResetGenerator(string originalId)
        {
            m_originalId = originalId;
            m_strategy.ResetGenerator();
        }

        public string GetIdForSplittingResult()
        {
            string id = m_strategy.GetNextUniqueId(m_originalId);
            // FogCatchmentSplitter rethrows NotApplicableDataException unchanged instead of
            // wrapping it.
            if (id.Length > m_maxIdLength)
            {
                throw new NotApplicableDataException(
                    string.Format(
                        FOG.Common.Properties.Resources.ID_OF_AREA_IS_TOO_LONG_TO_ADD_PREFIX_FOR_SPLIT_TEMPLATE,
                        m_originalId,
                        m_maxIdLength));
            }
            return id;
        }

        /// <summary>
        /// Unlike GetIdForSplittingResult, also passes the ID to the strategy's
        /// AppendNewlyCreatedId.
        /// </summary>
        public string GetAndRegisterNewIdForSplittingResult()
        {
            string id = GetIdForSplittingResult();
            m_strategy.AppendNewlyCreatedId(id);
            return id;
        }

        private IFogNamingStrategy m_strategy;
        private int m_maxIdLength;
        private string m_originalId;

        private readonly IFogNamingStrategyFactory m_namingStrategyFactory;
    }
}
