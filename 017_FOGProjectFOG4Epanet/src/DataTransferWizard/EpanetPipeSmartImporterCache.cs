/*
 * An Epanet pipe importer cache that gives its base class a plain ImportPipeInfoFactory.
 */
using FOG.Project.DataTransfer;

namespace FOG.Project.FOG4Epanet.DataTransferWizard
{
    internal class EpanetPipeSmartImporterCache : PipeSmartImporterCache
    {
        protected override ImportPipeInfoFactory CreatePipeInfoFactory()
        {
            return new ImportPipeInfoFactory();
        }
    }
}
