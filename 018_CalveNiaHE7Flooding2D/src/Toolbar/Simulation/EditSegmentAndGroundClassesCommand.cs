/*
 * Toolbar command that opens the segment and ground class editor form in a window owned by the
 * host application. On click it gets the HystemExtran7 structure from the Fog2DStructureContext
 * singleton and wraps that structure's Application in an ApplicationContext to reach the
 * application window. It then shows a new editor without blocking.
 */
using System;
using System.Runtime.InteropServices;
using CalveNia.HE7Flooding2D.Properties;
using FOG.Common;
using FOG.Project.HystemExtran7.Structure;
using CalveNia.HE7Flooding2D.SegmentAndGroundClassEditing;

namespace CalveNia.HE7Flooding2D.Toolbar.Simulation
{
    /// <summary>
    /// Summary description for EditSegmentAndGroundClassesCommand.
    /// </summary>
    [ComVisible(true)]
    [Guid("08df4655-2d1e-48b1-9a3f-4c633d1d8d81")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CalveNia.HE7Flooding2D.Toolbar.Simulation.EditSegmentAndGroundClassesCommand")]  
    public sealed class EditSegmentAndGroundClassesCommand : FOGMxCommand
    {
        public EditSegmentAndGroundClassesCommand()
        {
            BitmapName = "CalveNia.HE7Flooding2D.Toolbar.Simulation.res.EditTable.bmp";
            ResetCategory();
            this.ResetCaptionMessageTooltip();
            m_commandName = "Simulation_EditSegmentAndGroundClassesCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(FOG.Interfaces.ProjectTypes.Invalid, Resources.EDIT_SEGMENT_AND_GROUND_CLASSES_COMMAND);
        }

        protected override void OnClicked()
        {
            // Any exception from the lookup or from building the form is discarded without a
            // message, unlike the other commands in this toolbar.
            try
            {
                
                HystemExtran7Structure hystemExtran = Fog2DStructureContext.Instance.GetHystemExtran7Structure();
                ApplicationContext context =  new ApplicationContext(hystemExtran.Application);
                SegmentAndGroundclassEditorForm editor = new SegmentAndGroundclassEditorForm();
                // Show returns at once, so the click handler finishes while the editor stays open.
                // Passing the application window as owner ties the editor to that window.
                editor.Show(context.ApplicationWnd);
            }
            catch (Exception)
            {
            }
        }
    }
}
