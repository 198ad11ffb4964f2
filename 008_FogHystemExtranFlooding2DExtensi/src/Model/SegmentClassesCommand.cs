/*
 * Opens the parameter set manager filtered to the segment class element. The steps are the same as
 * in GroundClassesCommand and GenerateModelCommand: take the HystemExtran 7 structure from the
 * singleton context, use the application window as dialog parent, and show the manager with a
 * filter on the element name.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using Fog.Extension.Impl;
using FOG.Interfaces;
using CalveNia.HE7Flooding2D;
using CalveNia.HE7Flooding2D.Structure;
using FOG.Project.HystemExtran7.Structure;
using FOG.Project.Structure;

namespace Fog.HystemExtran.Flooding2D.Extension.Model
{
    [Guid("d20e1079-2e54-439e-b05e-69a48aaada31")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Flooding2D.Extension.Model.SegmentClassesCommand")]
    [ComVisible(true)]
    public sealed class SegmentClassesCommand : FogMxCommand
    {
        public SegmentClassesCommand()
        {
            BitmapName = "Fog.HystemExtran.Flooding2D.Extension.Model.res.Table.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Fog_HystemExtran_Flooding2D_Extension_Model_SegmentClassesCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, 
                Properties.Resources.SEGMENT_CLASSES_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                HystemExtran7Structure structure =
                    Fog2DStructureContext.Instance.GetHystemExtran7Structure();

                // The ApplicationContext wrapper is needed only to obtain ApplicationWnd as the
                // owner window for the dialog.
                ApplicationContext fogApp = new ApplicationContext(structure.Application);
                IFogParameterSetManager parameterManager = structure.ParameterSetManager;

                System.Windows.Forms.IWin32Window parent = fogApp.ApplicationWnd;

                // SegmentClass is the only difference from the sibling commands; Id stays null and
                // ElementName alone decides what is shown.
                FogItemEditorFilter filter =
                    new FogItemEditorFilter
                        {
                            ElementName = Flooding2DStructureConstants.SegmentClass.ELEMENT_NAME,
                            Id = null
                        };
                parameterManager.Show(parent, filter);

            }
            catch (Exception e)
            {
                // Any exception from the structure lookup or the dialog is shown with its full
                // text.
                Context.ShowErrorMessage(e.ToString());
            }
        }
    }
}
