using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.SpecificObjects.TabularData;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Tabular data for curve specific objects collection
    /// </summary>
    internal sealed class EpanetTabularDataCollection : FogTabularDataCollection
    {
        /// <summary>
        /// Collection of curve objects for an EPANET project.
        /// </summary>
        public EpanetTabularDataCollection(ICalveNia project)
            : base(project)
        {
            m_type = new FOGEpanetTypeTabularData();
        }

        /// <summary>
        /// Default specific object instance creator
        /// </summary>
        /// <returns><see cref="FOGEpanetTabularData" /> with correct type</returns>
        protected override IFOGSpecificObject CreateSpecificObject()
        {
            // Each new object gets this project.
            return new FOGEpanetTabularData(m_project);
        }

        /// <summary>
        /// ID-Generator
        /// </summary>
        /// <returns>Free ID built from the tabular data pattern</returns>
        protected override string GenerateSpecificObjectID()
        {  return GetFreeID(Resources.TABULAR_DATA_PATTERN, 0);
        }
    }
}
