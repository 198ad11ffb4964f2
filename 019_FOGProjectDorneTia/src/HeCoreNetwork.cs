/*
 * Builds the model-specific layer on top of the base FOG network. The constructor fills in the
 * base network's pipe field names, level adjuster and slope calculator. Old-style error checking
 * collects two validators, one for duplicate global ids and one for duplicate local ids.
 * Interactive error checking opens a modal dialog instead. Concrete subclasses must still supply
 * the pipe-by-manhole splitter.
 */
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Project.DorneTia.Network;
using FOG.Project.DorneTia.Validation.Layers;
using FOG.Project.Network;
using FOG.Project.Validation;
using FOG.Project.Validation.Layers;
using FOG.Common.Properties;

namespace FOG.Project.DorneTia
{
    public abstract class HeCoreNetwork : FogNetwork
    {
        #region Protected Constructors

        protected HeCoreNetwork(IFogExtension extension)
            : base(extension)
        {
            // Points the base network's roughness and structure-type lookups at this model's pipe
            // fields.
            ModelRoughnessFieldName = HeStructureConstants.Pipes.ROUGHNESS;
            ModelPipeStructureTypeFieldName = HeStructureConstants.Pipes.STRUCTURE_TYPE;

            LevelAdjuster = new FogHystemExtranLevelAdjuster(extension);

            SlopeCalculator = new HeCoreNetworkSlopeCalculator();
        }

        #endregion

        /// <summary>
        /// Supplies the model-specific splitter (a HeCorePipeByManholeSplitter of the concrete
        /// project type, which moves the connections) that the base network uses when pipes are
        /// split at manholes.
        /// </summary>
        protected abstract override FogPipeByManholeSplitter CreatePipeByManholeSplitter();

        #region IFogNetworkErrorChecking Members

        protected override IFogOldStyleValidations InitializeOldStyleErrorChecking()
        {
            // The collection and each validator get the same Structure, so all checks run against
            // one network structure.
            var result = new FogOldStyleValidations { Structure = Structure };

            result.Add(new FogLayerValidationDefinition(Resources.NETWORK_ERROR_CHECKING_NOT_UNIQUE_GLOBAL_IDS,
                new IFogLayerValidator[] { new HeNotUniqueGlobalIdValidator { Structure = Structure, Context = m_appContext } }));
            result.Add(new FogLayerValidationDefinition(Resources.NETWORK_ERROR_CHECKING_NOT_UNIQUE_LOCAL_IDS,
                new IFogLayerValidator[] { new HeNotUniqueLocalIdValidator { Structure = Structure, Context = m_appContext } }));

            return result;
        }

        public override void PerformErrorChecking()
        {
            // The using block disposes the dialog once the modal ShowDialog call returns.
            using (var form = new HeNetworkErrorCheckingDialog(CurrentProject.Structure))
            {
                // Owning the dialog by the application window keeps it modal over the main window.
                form.ShowDialog(m_appContext.ApplicationWnd);
            }
        }

        #endregion
    }
}
