/*
 * Adapts the shared data-transfer wizard types to Epanet. Field-name associations come from an
 * Epanet association factory, the importer adds nothing of its own, and the importer cache uses an
 * Epanet pipe cache.
 */
using FOG.Project.DataTransfer;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.DataTransferWizard
{
    sealed class EpanetFieldNamesAssociations: FieldNamesAssociations
    {
        public EpanetFieldNamesAssociations(IFogStructure structure)
            : base(structure) { }
        protected override void InitializeAssociationFactories()
        {
        	m_associationsFactories.DefaultAssotiations = new EpanetAssociationFactory(Structure);
        }
    }
    class EpanetProjectDataImporter : FogSimpleProjectDataImporter
    {
       
    }

    class EpanetSmartImporterCache : SmartImporterCache
    {
        public EpanetSmartImporterCache() {
        	// Assigned in the constructor, so Pipes is the Epanet variant from construction on.
        	Pipes = new EpanetPipeSmartImporterCache();
        }
    }
}
