/*
 * Manages the life of the manual assignment dialog. CreateAssignDialog builds a new source
 * collection and a dialog wired to the configured groups and click callbacks. ShowFormIfHidden
 * shows the dialog under the application window or activates it if it is already visible.
 * CloseDialog closes and disposes the dialog and drops the reference. IsDialogRequiresCreation
 * tells callers when a new dialog is needed.
 */
using System;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment.Assignment.Manual.Model;
using FOG.Project.Catchment.Assignment.Manual.Ui;

namespace FOG.Project.Catchment.Assignment.Manual
{
    public class ResilientManualAssignmentDialogStrategy
    {
        public IFogManualAssignmentConfiguration AssignmentConfiguration { get; set; }
        public ApplicationContext Context { get; set; }
        public IManualAssignmentSourceComponentCollection AssignmentSources { get; private set; }

        public MethodInvoker AssignClick { get; set; }
        public MethodInvoker ClearClick { get; set; }
        public MethodInvoker CancelClick { get; set; }
        public Action<IManualAssignmentComponent> NodeClick { get; set; }
        
        FogManualAssignmentDialog m_dialog;

        public void CreateAssignDialog()
        {
            // The previous collection is emptied before it is replaced.
            if (AssignmentSources != null)
                AssignmentSources.Clear();
            
            AssignmentSources = new ManualAssignmentSourceComponentCollection();
            
            // The callbacks are copied when the dialog is created, so setting the properties later
            // does not affect an existing dialog.
            m_dialog = new FogManualAssignmentDialog(AssignmentSources)
                                                       { Assignments = AssignmentConfiguration.AreaAssignmentGroups, 
                                                         AssignClick = AssignClick, 
                                                         CancelClick = CancelClick, 
                                                         ClearClick = ClearClick, 
                                                         NodeClick = NodeClick };
        }
        
        public bool IsDialogRequiresCreation
        {
            get { return m_dialog == null || m_dialog.IsDisposed || m_dialog.Disposing; }    
        }
        
        public IFogManualAssignmentStrategy CurrentAssignmentStrategy
        {
            // Throws NullReferenceException when no dialog exists; check IsDialogRequiresCreation
            // first.
            get { return m_dialog.CurrentAssignmentStrategy; }
        }
        
        public IWin32Window Hwnd
        {
            get
            {
                // Falls back to the application window while the dialog has no handle, for example
                // before it is first shown.
                if (m_dialog != null && !m_dialog.IsDisposed && m_dialog.IsHandleCreated)
                    return m_dialog;

                return Context.ApplicationWnd;
            }
        }

        public void ShowFormIfHidden()
        {
            if (m_dialog != null && !m_dialog.IsDisposed && !m_dialog.Disposing)
            {
                if (!m_dialog.Visible)
                    m_dialog.Show(Context.ApplicationWnd);
                else
                    m_dialog.Activate();
            }
        }

        public void CloseDialog()
        {
            if (m_dialog != null && !m_dialog.IsDisposed && !m_dialog.Disposing && m_dialog.IsHandleCreated)
            {
                m_dialog.Close();
                m_dialog.Dispose();
            }

            // Cleared in every case, so IsDialogRequiresCreation then reports true.
            m_dialog = null;
        }

        public void UpdateAllWarnings()
        {
            // Needs an existing dialog, the same as CurrentAssignmentStrategy.
            m_dialog.UpdateAllWarnings();
        }
    }
}
