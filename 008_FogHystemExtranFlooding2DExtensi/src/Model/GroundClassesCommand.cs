/*
 * Opens the parameter set manager filtered to the ground classes element. It takes the
 * HystemExtran 7 structure from the Fog2DStructureContext singleton and uses the application
 * window as dialog parent. Apart from the element name, the steps match GenerateModelCommand and
 * SegmentClassesCommand.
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
    [Guid("4d019cd5-e06b-43ab-9398-73069b3a12a8")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Flooding2D.Extension.Model.GroundClassesCommand")]
    [ComVisible(true)]
    public sealed class GroundClassesCommand : FogMxCommand
    {
        public GroundClassesCommand()
        {
            BitmapName = "Fog.HystemExtran.Flooding2D.Extension.Model.res.Table.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Fog_HystemExtran_Flooding2D_Extension_Model_GroundClassesCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, 
                Properties.Resources.GROUND_CLASSES_COMMAND);
        }


        protected override void OnClicked()
        {
            try
            {
                HystemExtran7Structure structure =
                    Fog2DStructureContext.Instance.GetHystemExtran7Structure();

                // The ApplicationContext wrapper exists only to reach ApplicationWnd, which
                // becomes the owner passed to Show.
                ApplicationContext fogApp = new ApplicationContext(structure.Application);
                IFogParameterSetManager parameterManager = structure.ParameterSetManager;

                System.Windows.Forms.IWin32Window parent = fogApp.ApplicationWnd;

                // Only the element name differs from the sibling commands; Id stays null, as in
                // them.
                FogItemEditorFilter filter =
                    new FogItemEditorFilter
                        {
                            ElementName = Flooding2DStructureConstants.Groundclasses.ELEMENT_NAME,
                            Id = null
                        };
                parameterManager.Show(parent, filter);

            }
            catch (Exception e)
            {
                // Failures at any step, from fetching the structure to showing the dialog, land
                // here and are shown with their stack trace.
                Context.ShowErrorMessage(e.ToString());
            }
        }
    }
}
