/*
 * Exports the model definition of the current project's structure through
 * ModelDefinitionExportManager. An aborted operation becomes an info message, a
 * FogValidationException becomes an error showing only its message, and anything else becomes an
 * error with its full text. With no IsEnabled override here, availability is left to the base
 * command.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Controls;
using Fog.Extension.Impl;
using FOG.Interfaces;
using CalveNia.HE7Flooding2D.Export;

namespace Fog.HystemExtran.Flooding2D.Extension.Model
{
    [Guid("b5736457-276c-434d-bb89-d5a259761007")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Flooding2D.Extension.Model.ExportModelDefinitionCommand")]
    [ComVisible(true)]
    public sealed class ExportModelDefinitionCommand : FogMxCommand
    {
        public ExportModelDefinitionCommand()
        {
            BitmapName = "Fog.HystemExtran.Flooding2D.Extension.Model.res.ExportModelDefinition.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Fog_HystemExtran_Flooding2D_Extension_Model_ExportModelDefinitionCommand"; 
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, 
                Properties.Resources.EXPORT_MODEL_DEFINITION_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                // The manager is built from CurrentProject.Structure on each click, so it works on
                // whatever project is current at that moment.
                ModelDefinitionExportManager exportManager =
                    new ModelDefinitionExportManager(CurrentProject.Structure);
                exportManager.Export();

            }
            catch (OperationAbortedException ex)
            {
                Context.ShowInfoMessage(ex.Message);
            }
            catch (FogValidationException ex)
            {
                Context.ShowErrorMessage(ex.Message);
            }
            catch (Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }
    }
}
