/*
 * Opens the parameter set manager filtered to the model generator parameter set. The HystemExtran
 * 7 structure comes from the Fog2DStructureContext singleton, and its application is wrapped in an
 * ApplicationContext to obtain the main window as dialog parent. Show is then called with a filter
 * naming only the element, and any exception is shown with its full text.
 */
using System;
using System.Runtime.InteropServices;
using CalveNia.HE7Flooding2D;
using CalveNia.HE7Flooding2D.Structure;
using FOG.Project.HystemExtran7.Structure;
using FOG.Common;
using Fog.Extension.Impl;
using FOG.Interfaces;
using FOG.Project.Structure;

namespace Fog.HystemExtran.Flooding2D.Extension.Model
{
    [Guid("47f768d2-a88c-443a-96e6-ec5e5ef7182f")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Flooding2D.Extension.Model.GenerateModelCommand")]
    [ComVisible(true)]
    public sealed class GenerateModelCommand : FogMxCommand
    {
        public GenerateModelCommand()
        {
            BitmapName =
                "Fog.HystemExtran.Flooding2D.Extension.Model.res.GenerateModel.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Fog_HystemExtran_Flooding2D_Extension_Model_GenerateModelCommand";
        }
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All,
                Properties.Resources.GENERATE_MODEL_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
              

                HystemExtran7Structure structure =
                    Fog2DStructureContext.Instance.GetHystemExtran7Structure();

                ApplicationContext fogApp = new ApplicationContext(structure.Application);
                IFogParameterSetManager parameterManager = structure.ParameterSetManager;

                // IWin32Window is fully qualified because this file has no using for
                // System.Windows.Forms; the window handle is read from the wrapped application.
                System.Windows.Forms.IWin32Window parent = fogApp.ApplicationWnd;

                // ElementName alone selects what the manager shows, and Id stays null.
                // GroundClassesCommand and SegmentClassesCommand repeat this pattern with other
                // element names.
                FogItemEditorFilter filter =
                    new FogItemEditorFilter
                        {
                            ElementName = Flooding2DStructureConstants.ModelGeneratorParameterSet.ELEMENT_NAME,
                            Id = null
                        };
                parameterManager.Show(parent, filter);

            }
            catch (Exception e)
            {
                Context.ShowErrorMessage(e.ToString());
            }
        }
    }
}
