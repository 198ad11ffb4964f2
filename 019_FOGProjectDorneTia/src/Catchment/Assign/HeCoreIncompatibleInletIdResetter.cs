/*
 * Clears inlet (connection point) references on runoff-source datasets and decides, per pipe sewer
 * type, whether a connection is incompatible. Subclasses fill m_inletIdResetHelpers in Initialize,
 * keyed by element internal name. GetInletResetterForElement finds one helper through Structure.
 * ResetInletIdsForAreas walks every helper and calls Initialize first if the map is still null.
 * Each helper wraps one IHeAssignableDataset and nullifies the given inlet ids across all of its
 * areas, including locked ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common.ArcGisSystem;
using FOG.Common.ProgressBars;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Catchment.Assign
{
    public abstract class HeCoreIncompatibleInletIdResetter : IHeIncompatibleInletIdResetter
    {
        #region Fields
        /// <summary>
        /// Maps element name to its inlet id reset helper
        /// </summary>
        protected Dictionary<string, AreaInletIdResetHelper> m_inletIdResetHelpers;
        #endregion

        #region Properties
        public IFogStructure Structure { get; set; }
        public IHeCatchmentModel CatchmentModel { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes the resetter.
        /// </summary>
        public abstract void Initialize();

        public abstract void ResetIncompatibleConnections(string pipeId, HeSewerType? pipeSewerType);

        public abstract void ResetIncompatibleConnections(IDictionary<string, HeSewerType?> pipeSewerTypesById);

        /// <summary>
        /// Resolves the public element name through Structure, then looks the helper up by the
        /// element's InternalName, so the map must be keyed by internal names. Throws
        /// ArgumentOutOfRangeException when Structure has no such element, and returns null when
        /// the element exists but has no helper.
        /// </summary>
        protected AreaInletIdResetHelper GetInletResetterForElement(string elementName)
        {
            IFogElement element = Structure[elementName];
            if (element == null)
            {
                throw new ArgumentOutOfRangeException("elementName");
            }

            return GetInletIdResetHelper(element.InternalName);
        }

        private AreaInletIdResetHelper GetInletIdResetHelper(string elementName)
        {
            if (elementName == null)
            {
                throw new ArgumentNullException("elementName");
            }

            AreaInletIdResetHelper result;
            // TryGetValue leaves result null on a miss, so an unregistered name yields null
            // instead of an exception.
            m_inletIdResetHelpers.TryGetValue(elementName, out result);
            return result;
        }

        /// <summary>
        /// Sends the same inlet id list to every registered helper; each helper returns early on an
        /// empty list, so empty input changes nothing.
        /// </summary>
        public void ResetInletIdsForAreas(IEnumerable<string> inletIds)
        {
            foreach (AreaInletIdResetHelper helper in InletIdResetHelpers)
            {
                helper.ResetAreaInletId(inletIds);
            }
        }

        private IEnumerable<AreaInletIdResetHelper> InletIdResetHelpers
        {
            get
            {
                if (m_inletIdResetHelpers == null)
                {
                    Initialize();
                }
                return m_inletIdResetHelpers.Values;
            }
        }

        #endregion

        #region Nested classes

        /// <summary>
        /// One helper per runoff-source dataset: IsIncompatible judges whether a runoff source row
        /// may stay connected to a pipe of a given sewer type, and ResetAreaInletId clears
        /// references in RunoffSourceDataset, which must be set before that call.
        /// </summary>
        protected abstract class AreaInletIdResetHelper
        {
            /// <summary>
            /// Gets or sets corresponding dataset.
            /// </summary>
            public IHeAssignableDataset RunoffSourceDataset { get; set; }

            public abstract bool IsIncompatible(HeSewerType? pipeSewerType, IRow runoffSourceRow);

            protected void ResetAssignment(IEnumerable<IFogConnectionTableRow> rowsToReset)
            {
                // The foreach casts each row to HeConnectionVisualizationRow, so callers must pass
                // rows of that type.
                foreach (HeConnectionVisualizationRow row in rowsToReset)
                {
                    row.Assigned = false;
                }
            }

            public void ResetAreaInletId(IEnumerable<string> inletIdsToReset)
            {
                if (!inletIdsToReset.Any())
                {
                    return;
                }

                // OnlySelectedAreas false extends the reset to all areas of the dataset, and
                // OverrideLocked true lets it clear references on locked areas too.
                var options = new HeNullifyConnectionPointReferenceOptions
                {
                    OnlySelectedAreas = false,
                    OverrideLocked = true
                };

                RunoffSourceDataset.NullifyConnectionPointReferences(inletIdsToReset, new DummyProgressBar(), options);
            }
        }

        /// <summary>
        /// Ignores the runoff source row and decides from the pipe sewer type alone.
        /// </summary>
        protected abstract class SingleAreaInletIdResetHelper : AreaInletIdResetHelper
        {
            public override bool IsIncompatible(HeSewerType? pipeSewerType, IRow runoffSourceRow)
            {
                return IsIncompatibleSewerType(pipeSewerType);
            }

            protected abstract bool IsIncompatibleSewerType(HeSewerType? pipeSewerType);
        }

        protected sealed class SiteAreaSourceInletIdResetHelper : SingleAreaInletIdResetHelper
        {
            protected override bool IsIncompatibleSewerType(HeSewerType? pipeSewerType)
            {
                // Example: Sanitary gives true and null gives true; any other sewer type gives
                // false. Lifted nullable comparison makes null == Sanitary false, so the null case
                // needs its own test.
                return (pipeSewerType == HeSewerType.Sanitary) || (pipeSewerType == null);
            }
        }

        #endregion
    }
}
