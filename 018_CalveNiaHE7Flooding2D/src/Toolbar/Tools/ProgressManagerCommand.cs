/*
 * Toolbar command that brings up the process manager window held by the Fog2DStructureContext
 * singleton. If the window is hidden, it is shown with the application window as owner. If it is
 * already visible but minimized, it is restored to normal size. A visible window that is not
 * minimized is left as it is.
 */
using System;
using System.Windows.Forms;
using CalveNia.HE7Flooding2D.Properties;
using FOG.Common;
using CalveNia.HE7Flooding2D.MapTools;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.ADF.CATIDs;
using System.Runtime.InteropServices;
using CalveNia.HE7Flooding2D.ProcessManagement;

namespace CalveNia.HE7Flooding2D.Toolbar.Tools
{
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CalveNia.HE7Flooding2D.Toolbar.Tools.ProgressManagerCommand")]
    [Guid("757c831d-ad71-43bc-a223-96b9f23e04d8")]
    public sealed class ProgressManagerCommand : FOGMxCommand
    {
        public ProgressManagerCommand()
        {
            BitmapName = "CalveNia.HE7Flooding2D.Toolbar.Tools.res.ProcessManager.bmp";
            ResetCategory();
            this.ResetCaptionMessageTooltip();
            m_commandName = "Tools_ProgressManagerCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(FOG.Interfaces.ProjectTypes.Invalid, Resources.PROCESS_MANAGER_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                ProcessManagerForm processManagerForm = Fog2DStructureContext.Instance.ProcessManagerWindow;
                if (processManagerForm.Visible == false)
                {
                    // The owner handle comes from the context's own GetApplicationContext, not
                    // from an ApplicationContext built from the HystemExtran7 structure as in the
                    // simulation commands.
                    Fog2DStructureContext.Instance.ProcessManagerWindow.Show(Fog2DStructureContext.Instance.GetApplicationContext().ApplicationWnd);
                }
                else
                {
                    // Only the Minimized state is changed, so a maximized window stays maximized.
                    if(processManagerForm.WindowState == FormWindowState.Minimized)
                        processManagerForm.WindowState = FormWindowState.Normal;
                }
            }
            catch (Exception e)
            {
                Context.ShowErrorMessage(e.ToString());
            }
        }
    }
}
