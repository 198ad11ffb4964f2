/*
 * Toolbar control that shows the simulation's current time step as text. OnCreated builds the text
 * box and subscribes to document open, new and before-close events. Opening a document hooks the
 * project's result-manager time-step and result-object events, and closing it unhooks them. Each
 * of these events refreshes the text from the simulation timer, or clears it when no simulation
 * result exists. Exceptions in the handlers are swallowed, so a missing project or simulation
 * leaves the text as it was. The hWnd property gives the host toolbar the text box's window
 * handle.
 */
using System;
using ESRI.ArcGIS.SystemUI;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Interfaces.Simulation;
using FOG.Common;

namespace FOG.Extension.TimeManagement
{
    [Guid("10030EDC-6922-40d2-9164-00AA22FB1E5B")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("FOG.Extension.TimeManagement.CurrentTimeTextBox")]
    public sealed class CurrentTimeTextBox : FOGMxCommand, IToolControl
    {
        #region Construction / destruction

        /// <summary>
        /// Gets or sets the program id.
        /// </summary>
        public const string PROG_ID = "FOG.Extension.TimeManagement.CurrentTimeTextBox";

        /// <summary>
        /// The text box showing the current time step.
        /// </summary>
        private FOGBaseTextBox m_textBox;

        /// <summary>
        /// Initializes a new instance of the CurrentTimeTextBox class.
        /// </summary>
        public CurrentTimeTextBox()
            : base()
        {
            ResetCategory();
            BitmapName = "FOG.Extension.Base.res.Control_TextBox.bmp";

            ResetCaptionMessageTooltip();

            m_commandName = "FOG_Extension_TimeManagement_CurrentTimeTextBox";
        }
        #endregion

        #region Methods

        /// <summary>
        /// Resets the captions, message and tooltips based on the current project type
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.ALL_TYPES,
                                     global::FOG.Extension.Properties.Resources.TIME_TEXT_BOX_CAPTION,
                                     global::FOG.Extension.Properties.Resources.TIME_TEXT_BOX_MESSAGE,
                                     global::FOG.Extension.Properties.Resources.TIME_TEXT_BOX_TOOLTIP);
        }

        /// <summary>
        /// Handles the OnFocus event.
        /// </summary>
        /// <param name="complete"></param>
        public void OnFocus(ICompletionNotify complete)
        {
            // Focus handling is reported as finished at once; the control does no work of its own
            // on focus.
            complete.SetComplete();
        }

        /// <summary>
        /// Handles the OnDrop event.
        /// </summary>
        /// <param name="barType"></param>
        /// <returns></returns>
        public bool OnDrop(esriCmdBarType barType)
        {
            // Only toolbars accept this control; menus and any other bar type get false.
            return barType == esriCmdBarType.esriCmdBarTypeToolbar;
        }

        /// <summary>
        /// Handles the OnCreated event.
        /// </summary>
        protected override void OnCreated()
        {
            base.OnCreated();

            m_textBox = new FOGBaseTextBox();
            m_textBox.SetMainAttributes("cmbCurrentTime", 0, 0, 50, 20, true, true);
            m_textBox.AutoAdjustSizeToFit(20);
            m_textBox.Text = "";

            if (Extension.DocumentEvents != null)
            {
                // New documents reuse the open handler, since both need the same result-manager
                // hooks and text refresh.
                Extension.DocumentEvents.OpenDocument += new IFOGDocumentEvents_OpenDocumentEventHandler(DocumentEvents_OpenDocument);
                Extension.DocumentEvents.NewDocument += new IFOGDocumentEvents_NewDocumentEventHandler(DocumentEvents_OpenDocument);
                Extension.DocumentEvents.BeforeCloseDocument += new IFOGDocumentEvents_BeforeCloseDocumentEventHandler(DocumentEvents_BeforeCloseDocument);
            }

            // Called directly so that a project already loaded when the control is created also
            // gets its handlers and current text.
            DocumentEvents_OpenDocument();
            ResultManager_CurrentTimeStepChanged(0);
        }

        private bool DocumentEvents_BeforeCloseDocument()
        {
            try
            {
                if (CurrentProject != null && CurrentProject.Structure.Simulation != null)
                {
                    // Removing a freshly created delegate works because delegate removal matches
                    // on target and method, not on instance.
                    CurrentProject.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepChanged -= new ChangeCurrentTimeStep(ResultManager_CurrentTimeStepChanged);
                    CurrentProject.Structure.Simulation.ResultManager.CurrentResultManagerObjectChanged -= new EventHandler(ResultManager_CurrentResultManagerObjectChanged);
                }
            }
            catch
            {
            }
            return false;
        }

        private void DocumentEvents_OpenDocument()
        {
            try
            {
                if (CurrentProject != null && CurrentProject.Structure.Simulation != null)
                {
                    CurrentProject.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepChanged += new ChangeCurrentTimeStep(ResultManager_CurrentTimeStepChanged);
                    CurrentProject.Structure.Simulation.ResultManager.CurrentResultManagerObjectChanged += new EventHandler(ResultManager_CurrentResultManagerObjectChanged);
                    // The argument is ignored by the handler, which reads the timer's current step
                    // itself.
                    ResultManager_CurrentTimeStepChanged(0);
                }
            }
            catch
            {
            }
        }

        private void ResultManager_CurrentResultManagerObjectChanged(object sender, EventArgs e)
        {
            // A different result object may have a different current time, so the text is re-read
            // from the timer.
            ResultManager_CurrentTimeStepChanged(0);
        }

        /// <summary>
        /// currentTimeStep is not used: the text always comes from
        /// SimulationTimer.CurrentTimeStepAsString, which is why internal callers pass 0.
        /// </summary>
        private void ResultManager_CurrentTimeStepChanged(long currentTimeStep)
        {
            try
            {
                if (CurrentProject != null && CurrentProject.Structure.Simulation != null)
                {
                    if (CurrentProject.Structure.Simulation.ResultManager.SimulationResultExists)
                    {
                        CurrentTime = CurrentProject.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepAsString;
                    }
                    else
                    {
                        // Blanks the box when no simulation result exists, so no stale time from
                        // an earlier result is shown.
                        CurrentTime = "";
                    }
                }
            }
            catch
            {
            }

        }

        #endregion

        #region Utility methods



        /// <summary>
        /// Determines whether the command is enabled.
        /// </summary>
        /// <returns></returns>
        protected override bool IsEnabled()
        {
            // Enabled only once the project has a simulation with results; short-circuit
            // evaluation keeps ResultManager from being read when Simulation is null.
            return base.IsEnabled() && CurrentProject.Structure.Simulation != null && CurrentProject.Structure.Simulation.ResultManager.SimulationResultExists;
        }
        #endregion

        #region Properties
        public int hWnd
        {
            get
            {
                // Reading Handle makes WinForms create the text box window if it does not exist
                // yet; m_textBox must already be set by OnCreated.
                return m_textBox.Handle.ToInt32();
            }
        }

        /// <summary>
        /// Reads and writes the text box directly, so it needs OnCreated to have created m_textBox
        /// first.
        /// </summary>
        public string CurrentTime
        {
            get
            {
                return m_textBox.Text;
            }
            set
            {
                m_textBox.Text = value;
            }
        }
        #endregion

    }
}
