/*
 * Shows the simulation's current time step as text in a toolbar text box. On creation it builds
 * the box, subscribes to the document open, new and before-close events, and then calls the open
 * handler directly so that a project loaded earlier is wired up too. While a project with a
 * simulation is open, it listens to two events: time-step changes from the timer and changes of
 * the result manager's current object. Both lead to one refresh method, which writes the timer's
 * time string, or an empty string when no result exists. Before a document closes, both handlers
 * are detached, and exceptions in the handlers are swallowed.
 */
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using Fog.Extension.Impl;
using FOG.Interfaces;
using System;
namespace Fog.Extension.TimeManagement
{
    /// <summary>
    /// Summary description for CurrentTimeTextBox.
    /// </summary>
    public abstract class CurrentTimeTextBox : FogMxCommand, IToolControl
    {
        /// <summary>
        /// Created only in OnCreated; hWnd and CurrentTime read it, so they need OnCreated to have
        /// run first.
        /// </summary>
        private FOGBaseTextBox m_textBox;

        public CurrentTimeTextBox()
        {
            BitmapName = "Fog.Extension.TimeManagement.res.Control_TextBox.bmp";
            ResetCaptionMessageTooltip();

            CommandName = "FOG_Extension_TimeManagement_CurrentTimeTextBox";
        }

        #region ICommand-Eigenschaften

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.ALL, Properties.Resources.TIME_TEXT_BOX_CAPTION,
                                     Properties.Resources.TIME_TEXT_BOX_MESSAGE,
                                     Properties.Resources.TIME_TEXT_BOX_TOOLTIP);
        }

        #endregion ICommand-Eigenschaften

        #region IToolControl-Elemente

        /// <summary>
        /// Completes focus handling at once by signalling the notifier, so the host never waits on
        /// this control.
        /// </summary>
        public void OnFocus(ICompletionNotify complete)
        {
            complete.SetComplete();
        }

        /// <summary>
        /// Lets the control be dropped only on toolbars; every other bar type gets false.
        /// </summary>
        public bool OnDrop(esriCmdBarType barType)
        {
            return barType == esriCmdBarType.esriCmdBarTypeToolbar;
        }

        #endregion IToolControl-Elemente

        #region Create-Ereignis

        protected override void OnCreated()
        {
            base.OnCreated();
            // textBox
            m_textBox = new FOGBaseTextBox();
            m_textBox.SetMainAttributes("cmbCurrentTime", 0, 0, 50, 20, true, true);
            m_textBox.AutoAdjustSizeToFit(20);
            m_textBox.Text = "";
            // Without document events the box is still filled once below, but it will not follow
            // later document changes.
            if (Extension.DocumentEvents != null)
            {
                Extension.DocumentEvents.OpenDocument += DocumentEvents_OpenDocument;
                // A new document is handled exactly like an opened one, so its simulation events
                // are wired the same way.
                Extension.DocumentEvents.NewDocument += DocumentEvents_OpenDocument;

                Extension.DocumentEvents.BeforeCloseDocument += DocumentEvents_BeforeCloseDocument;
            }
            // Direct call so a project already loaded when the command is created gets its events
            // attached and its time shown.
            DocumentEvents_OpenDocument();
            // The argument 0 is ignored by the handler; this call only refreshes the text.
            ResultManager_CurrentTimeStepChanged(0);
        }

        /// <summary>
        /// Detaches from the current simulation's timer and result manager, so the closing
        /// project's events stop reaching this box. Errors are ignored, and the method returns
        /// false in every case.
        /// </summary>
        private bool DocumentEvents_BeforeCloseDocument()
        {
            try
            {
                if (CurrentProject != null && CurrentProject.Structure.Simulation != null)
                {
                    CurrentProject.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepChanged -=
                        ResultManager_CurrentTimeStepChanged;
                    CurrentProject.Structure.Simulation.ResultManager.CurrentResultManagerObjectChanged -=
                        ResultManager_CurrentResultManagerObjectChanged;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Attaches both simulation handlers and refreshes the text. Does nothing when there is no
        /// project or simulation, and swallows any exception.
        /// </summary>
        private void DocumentEvents_OpenDocument()
        {
            try
            {
                if (CurrentProject != null && CurrentProject.Structure.Simulation != null)
                {
                    CurrentProject.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepChanged +=
                        ResultManager_CurrentTimeStepChanged;
                    CurrentProject.Structure.Simulation.ResultManager.CurrentResultManagerObjectChanged +=
                        ResultManager_CurrentResultManagerObjectChanged;

                    ResultManager_CurrentTimeStepChanged(0);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A new current result object may carry a different time, so the text is read again.
        /// </summary>
        private void ResultManager_CurrentResultManagerObjectChanged(object sender, EventArgs e)
        {
            ResultManager_CurrentTimeStepChanged(0);
        }

        /// <summary>
        /// The passed time step is not read: the text comes from the timer's
        /// CurrentTimeStepAsString when a result exists and is emptied otherwise. With no project
        /// or simulation, the text stays unchanged.
        /// </summary>
        private void ResultManager_CurrentTimeStepChanged(long currentTimeStep)
        {
            try
            {
                if (CurrentProject != null && CurrentProject.Structure.Simulation != null)
                {
                    if (CurrentProject.Structure.Simulation.ResultManager.SimulationResultExists)
                    {
                        CurrentTime = CurrentProject.Structure.Simulation.ResultManager.SimulationTimer.
                            CurrentTimeStepAsString;
                    }
                    else
                    {
                        CurrentTime = "";
                    }
                }
            }
            catch
            {
            }
        }

        #endregion Create-Ereignis

        #region Enabled-Eigenschaft

        /// <summary>
        /// Enabled only when the project has a simulation whose result manager reports existing
        /// results.
        /// </summary>
        protected override bool IsEnabled()
        {
            return base.IsEnabled() && CurrentProject.Structure.Simulation != null &&
                   CurrentProject.Structure.Simulation.ResultManager.SimulationResultExists;
        }

        #endregion Enabled-Eigenschaft

        #region Eigenschaften

        /// <summary>
        /// Native handle of the text box, handed to the host as a 32-bit integer.
        /// </summary>
        public int hWnd
        {
            get { return m_textBox.Handle.ToInt32(); }
        }

        public string CurrentTime
        {
            get { return m_textBox.Text; }
            set { m_textBox.Text = value; }
        }

        #endregion Eigenschaften
    }
}
