/*
 * Abstract network that points roughness and structure type at the pipe fields and installs its
 * own level adjuster and slope calculator. Legacy error checking registers two validators, one for
 * non-unique global IDs and one for non-unique local IDs. Full error checking is a modal dialog
 * over the current project structure. It also declares an empty network path parameters class.
 */
using FOG.Interfaces;
using FOG.Project.Network;
using FOG.Project.Objects;
using System.Windows.Forms;
using FOG.Project.DorneTia.Validation;
using FOG.Project.DorneTia.Validation.Layers;
using FOG.Project.Validation;
using FOG.Project.Validation.Layers;
using Resources = FOG.Common.Properties.Resources;
using FOG.Project.DorneTia;

namespace FOG.Project.DorneTia.Network
{
    public abstract class HeCoreNetwork : FogNetwork
    {
        protected HeCoreNetwork(IFogExtension extension)
            : base(extension)
        {
            ModelRoughnessFieldName = HeStructureConstants.Pipes.ROUGHNESS;
            ModelPipeStructureTypeFieldName = HeStructureConstants.Pipes.STRUCTURE_TYPE;

            LevelAdjuster = new FogHystemExtranLevelAdjuster(extension);
            SlopeCalculator = new HeCoreNetworkSlopeCalculator();
        }

        protected override IFogOldStyleValidations InitializeOldStyleErrorChecking()
        {
            var validations = new FogOldStyleValidations
            {
                Structure = Structure
            };

            // Global ID uniqueness is added first, then local ID uniqueness. Both share the
            // structure and application context.
            validations.Add(new FogLayerValidationDefinition(
                Resources.NETWORK_ERROR_CHECKING_NOT_UNIQUE_GLOBAL_IDS,
                new HeNotUniqueGlobalIdValidator { Structure = Structure, Context = m_appContext }));
            
            validations.Add(new FogLayerValidationDefinition(
                Resources.NETWORK_ERROR_CHECKING_NOT_UNIQUE_LOCAL_IDS,
                new HeNotUniqueLocalIdValidator { Structure = Structure, Context = m_appContext }));

            return validations;
        }

        public override void PerformErrorChecking()
        {
            // Blocks until the dialog closes; the dialog is then disposed.
            using (var form = new HeNetworkErrorCheckingDialog(CurrentProject.Structure))
            {
                form.ShowDialog(m_appContext.ApplicationWnd);
            }
        }
    }

    public class NewHeNetworkPathParameters : NewNetworkPathParameters, INewHeNetworkPathParameters
    {
    }
}
