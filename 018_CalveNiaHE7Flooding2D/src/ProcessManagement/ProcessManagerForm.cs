using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using CalveNia.HE7Flooding2D.ModelGeneration;
using CalveNia.HE7Flooding2D.Simulation;
using CalveNia.HE7Flooding2D.LaserscanTools;
using CalveNia.HE7Flooding2D.ShapefileProcessing;

namespace CalveNia.HE7Flooding2D.ProcessManagement
{
    /// <summary>Provides a frontend to process managing</summary>
    public partial class ProcessManagerForm : Form
    {
        #region constants
        /// <summary>
        /// Class style bit that removes the close button, so the window can only be hidden through
        /// the OK button.
        /// </summary>
        private const int CP_NOCLOSE_BUTTON = 0x200;
        #endregion
        #region container members
        /// <summary>Self declared starter, are started from outside</summary>
        private readonly Dictionary<int, IProcessStarter> m_processStarters;
        /// <summary> Maps a user control to an id, the process id is the key in this dictionary </summary>
        private readonly Dictionary<int, ProcessControl> m_processControls;
        #endregion
        #region helpers
        private readonly ApplicationContext m_appContext;
        #endregion
        #region methods
        /// <summary>CT</summary>
        public ProcessManagerForm()
        {
            InitializeComponent();
            m_processStarters = new Dictionary<int, IProcessStarter>();
            m_processControls = new Dictionary<int, ProcessControl>();
            // Reading Handle creates the window handle at construction, so Invoke from worker
            // threads can work before the form is first shown.
            IntPtr h = Handle;
            m_appContext = Fog2DStructureContext.Instance.GetApplicationContext();
        }

        /// <summary>
        /// This method is used to prevent the close button from showing
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // The flag is added to the existing class style bits without clearing them.
                cp.ClassStyle = cp.ClassStyle | CP_NOCLOSE_BUTTON;
                return cp;
            }
        }

        /// <summary>Registers for event and add the starter to a list. It also creates a user control to display the status</summary>
        public void AddProcessStarter(IProcessStarter starter)
        {
            #region register event
            // OnProgressChanged is subscribed twice below, so each progress report updates the bar
            // twice.
            starter.ProgressChanged += OnProgressChanged;
            starter.Exited += OnExited;
            starter.ErrorOccured += OnErrorOccured;
            starter.ProgressChanged += OnProgressChanged;
            starter.Finished += OnFinished;
            #region simulation
            starter.GisData += OnGisDataReceived;
            #endregion
            #endregion
            // Dictionary.Add throws if a starter with the same Id is already registered; the
            // starter and its control are always stored under the same key.
            m_processStarters.Add(starter.Id, starter);
            ProcessControl control = new ProcessControl(starter.Id, starter.Name);
            // The kill handler finds the process through the button's parent control, so it is
            // attached to each row's button.
            control.btnKill.MouseClick += new MouseEventHandler(this.ButtonKillEventHandler);
            m_processControls.Add(starter.Id, control);
            UpdateControl();
        }

        /// <summary>Deletes a process starter and the process control assigned to it</summary>
        private void DeleteProcessStarter(int id)
        {
            // Remove on a missing id does nothing; the panel is rebuilt afterwards so the row
            // disappears.
            m_processStarters.Remove(id);
            m_processControls.Remove(id);
            UpdateControl();
        }

        /// <summary>Event that is handled when a message with spatial information is received</summary>
        /// <remarks>This event is fired by the process that uses this manager</remarks>
        private void OnGisDataReceived(GisEventArgs e)
        {
            try
            {
                // Starter events arrive on worker threads, so each handler passes its work to the
                // GUI thread with Invoke, which blocks until it has run.
                Invoke(new EventCaller<GisEventArgs>(HandleSpatialMessage), e);
            }
            catch (Exception ex)
            {
                m_appContext.ShowErrorMessage(ex.ToString());
            }
        }

        /// <summary>Event that is fired when a process has ended execution</summary>
        /// <remarks>This event is fired by the process that uses this manager</remarks>
        private void OnExited(MessageEventArgs e)
        {
            try
            {
                // Exit removes the starter and its row; a Finished event handled after this for
                // the same id would fail its dictionary lookup.
                Invoke(new EventCaller<Int32>(DeleteProcessStarter), e.Id);
            }
            catch (Exception ex)
            {
                m_appContext.ShowErrorMessage(ex.ToString());
            }
        }

        /// <summary>Event that is fired when a Error occured in a process</summary>
        /// <remarks>This event is fired by the process that uses this manager</remarks>
        private void OnErrorOccured(MessageEventArgs e)
        {
            try
            {
                Invoke(new EventCaller<Int32, String>(HandleError), e.Id, e.Message);
            }
            catch (Exception ex)
            {
                m_appContext.ShowErrorMessage(ex.ToString());
            }
        }

        // <summary>Event that is fired when something updates the progress of the process</summary>
        private void OnProgressChanged(ProgressEventArgs e)
        {
            try
            {
                Invoke(new EventCaller<Int32, Int32>(UpdateProgressBar), e.Id, e.Progress);
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, only the exception message is shown here, not the
                // full exception text.
                m_appContext.ShowErrorMessage(ex.Message);
            }
        }

        /// <summary>Event that is fired when the associated task is finished</summary>
        private void OnFinished(MessageEventArgs e)
        {
            try
            {
                // Only a SUCCESS message type counts as success; every other type is treated as a
                // failure.
                Invoke(e.Type==MessageEventArgs.MessageType.SUCCESS
                    ? new EventCaller<Int32>(TreatFinishedProcess)
                    : new EventCaller<Int32>(TreatFailedProcess), e.Id);
            }
            catch (Exception ex)
            {
                m_appContext.ShowErrorMessage(ex.ToString());
            }
        }
        #region Methods to handle display stuff that must be invoked from the GUI thread
        /// <summary>Updates a progress bar</summary>
        private void UpdateProgressBar(int id, int progressState)
        {
            // Throws KeyNotFoundException if the id was already removed; the Invoke caller catches
            // it and shows it as an error.
            m_processControls[id].SetProgress(progressState);
        }

        /// <summary>Used to handle an error message</summary>
        private void HandleError(int sender, string message)
        {
        }

        /// <summary>Handles an event with spatial information</summary>
        /// <remarks>Expects a collection of points or line objects (this is to be called via an delegate)</remarks>
        private void HandleSpatialMessage(GisEventArgs e)
        {
            TemporaryLayerCreator shapefileCreator = new TemporaryLayerCreator();
            // Points and lines get separate layers; a list with no entries creates no layer.
            if (e.Points.Count > 0)
            {
                shapefileCreator.ShowPointsAsLayer(e.Points, e.Message, e.Id);
            }
            if (e.Lines.Count > 0)
            {
                shapefileCreator.ShowLinesAsLayer(e.Lines, e.Message, e.Id);
            }
            Fog2DStructureContext.Instance.GetApplicationContext().ShowInfoMessage
                (string.Format("Process {0} has reported a message with spatial reference: {1}, a temporary layer has been loaded to the view.", e.Id, e.Message));
        }

        /// <summary>Updates the panel with the individual control and redraws it</summary>
        private void UpdateControl()
        {
            int nextPosition = 0;
            // The whole list is rebuilt from the dictionary; rows are stacked one pixel apart,
            // e.g. rows 30 high are placed at y = 0, 31, 62.
            panelProcessList.Controls.Clear();
            foreach (KeyValuePair<Int32, ProcessControl> element in m_processControls)
            {
                element.Value.Location = new System.Drawing.Point(3, nextPosition);
                panelProcessList.Controls.Add(element.Value);
                nextPosition += element.Value.Height + 1;
            }
        }
        #endregion
        #region event handler
        /// <summary>Event that handles the kill button events</summary>
        internal void ButtonKillEventHandler(object sender, EventArgs e)
        {
            if (sender is Button)
            {
                // Nothing is killed unless the user answers Yes.
                DialogResult result = MessageBox.Show(this, Properties.Resources.QUESTION_KILL_RUNNING_PROCESS, Properties.Resources.QUESTION_KILL_HEADER,
                   MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result != DialogResult.Yes)
                {
                    return;
                }
                Button kb = sender as Button;
                if (kb.Parent is ProcessControl)
                {
                    ProcessControl contr = kb.Parent as ProcessControl;
                    // The handler is removed after confirmation, so later clicks on this row do
                    // nothing.
                    kb.MouseClick -= new MouseEventHandler(this.ButtonKillEventHandler);
                    Int32 id = contr.Id;
                    KillProcess(id);
                }
            }
        }

        /// <summary>Kills the process with the given id</summary>
        private void KillProcess(int id)
        {
            // Throws if the id is no longer registered.
            m_processStarters[id].Kill();
        }
        #endregion
        #region finishing tasks
        /// <summary>Ask for loading the model and does so</summary>
        private void LoadModel(string modelName)
        {
            if (MessageBox.Show(Properties.Resources.QUESTION_LOAD_MODEL,
                                Properties.Resources.CAPTION_MODEL_GENERATOR_READY,
                                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                ShapefileLoader loader = new ShapefileLoader();
                loader.LoadModelShapefileToGroupLayer(modelName);
            }
        }
        /// <summary>Ask for loading the results and does so</summary>
        private void LoadResults(string resultName)
        {
            if (MessageBox.Show(Properties.Resources.QUESTION_LOAD_RESULTS,
                                Properties.Resources.CAPTION_SIMULATION_READY,
                                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                ShapefileLoader loader = new ShapefileLoader();
                loader.LoadResultShapefileToGroupLayer(resultName);
            }
        }

        /// <summary>Method to handle a success message send by a process they are send when the process is finished</summary>
        private void TreatFinishedProcess(Int32 id)
        {
            m_processControls[id].SetReady();
            // The model, result or clipping notice depends on the starter's concrete type; other
            // starter types are only marked ready.
            if (m_processStarters[id] is ModGenStarter)
            {
                ModGenStarter stt = m_processStarters[id] as ModGenStarter;
                LoadModel(stt.ModelDirectoryName);
            }
            if (m_processStarters[id] is Simulation2DStarter)
            {
                Simulation2DStarter stt = m_processStarters[id] as Simulation2DStarter;
                LoadResults(stt.ResultDirectoryName);
            }
            if (m_processStarters[id] is ClipProcessStarter)
            {
                Fog2DStructureContext.Instance.GetApplicationContext().ShowInfoMessage(Properties.Resources.READY_CLIPPING_ELEVATION_DATA);
            }
        }

        /// <summary>Method to handle an error message send by a process they are send when the process dies - weather planned or not</summary>
        private void TreatFailedProcess(int id)
        {
            m_processControls[id].SetAborted();
            string processName = m_processStarters[id].Name;
            // Example: a process named Simulation with id 3 gives "Simulation (id = 3) " followed
            // by the HAS_FAILED resource text.
            string message = processName + " (id = " + id + ") " + Properties.Resources.HAS_FAILED;
            Fog2DStructureContext.Instance.GetApplicationContext().ShowErrorMessage(message);
        }

        /// <summary>Hides the window (dispose is not called!)</summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // The form is only hidden, so registered starters and their rows stay in place and are
            // shown again on the next Show.
            Hide();
        }
        #endregion
        #region event stuff
        /// <summary>Delegate for events triggers by this code in form of the sending id and a generic type</summary>
        private delegate void EventCaller<T>(T arg_);

        /// <summary>Delegate for events triggers by this code in form of the sending id and a generic type</summary>
        private delegate void EventCaller<T, A2>(T arg_, A2 arg2_);
        #endregion
        #endregion

    }
}
