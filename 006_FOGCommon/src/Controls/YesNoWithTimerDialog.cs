/*
 * A Yes/No dialog that answers Yes by itself once a countdown runs out, showing the remaining
 * seconds on the Yes button. The timer is created in the constructor and armed when the form is
 * shown. It is re-armed after each tick that does not end the countdown, and each tick changes
 * controls only through BeginInvoke. Closing the form by any route disposes the timer.
 */
using System;
using System.Windows.Forms;
using FOG.Common.Utilities;

namespace FOG.Common.Controls
{
    public class YesNoWithTimerDialog : LocalizableDialog
    {
        #region Fields
        /// <summary>
        /// Button caption followed by the remaining seconds, for example "Yes (19)".
        /// </summary>
        private const string TIMER_MESSAGE_FORMAT = "{0} ({1})";
        private const int DEFAULT_DELAY_IN_SECONDS = 20;
        private const int WAITING_STEP = 1000;

        private string m_originalButtonMessage;
        private int m_secondsElapsed;

        private readonly SmartDelayedExecutionTimer m_timer;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnYes;
        private System.Windows.Forms.Button btnNo;
        #endregion

        #region Constructor
        public YesNoWithTimerDialog()
        {
            InitializeComponent();
            m_timer = new SmartDelayedExecutionTimer();
            Shown += OnShown;
        }
        #endregion

        #region props
        public string Message
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }

        public int YesDelayInSeconds { get; set; }
        #endregion

        #region prive methods
        private void OnShown(object sender, EventArgs eventArgs)
        {
            // The caption is captured here so that every tick formats from the original text, not
            // from text that already carries a count.
            m_originalButtonMessage = btnYes.Text;
            m_secondsElapsed = 0;
            // A zero or negative delay is replaced by 20 and written back to the property.
            if (YesDelayInSeconds <= 0)
            {
                YesDelayInSeconds = DEFAULT_DELAY_IN_SECONDS;
            }

            m_timer.Initialize(StepTimer);
            m_timer.DoOnTime(WAITING_STEP);
        }

        private void StepTimer(object state)
        {
            m_secondsElapsed++;

            // With the default of 20, the first tick shows 19 and the twentieth closes the dialog.
            // That final tick does not re-arm the timer.
            if (m_secondsElapsed >= YesDelayInSeconds)
            {
                this.BeginInvoke(new Action(CloseDialogWithYes));
                return;
            }
            
            this.BeginInvoke(new Action(() => {
                btnYes.Text = string.Format(
                    TIMER_MESSAGE_FORMAT,
                    m_originalButtonMessage,
                    YesDelayInSeconds - m_secondsElapsed
                    );
            }));

            m_timer.DoOnTime(WAITING_STEP);
        }

        private void CloseDialogWithYes()
        {
            // Gives the same result as clicking the Yes button, whose DialogResult is also Yes.
            DialogResult = DialogResult.Yes;
            Close();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            if(m_timer != null)
                m_timer.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(YesNoWithTimerDialog));
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnYes = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // btnYes
            // 
            resources.ApplyResources(this.btnYes, "btnYes");
            this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnYes.Name = "btnYes";
            this.btnYes.UseVisualStyleBackColor = true;
            // 
            // btnNo
            // 
            resources.ApplyResources(this.btnNo, "btnNo");
            this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnNo.Name = "btnNo";
            this.btnNo.UseVisualStyleBackColor = true;
            // 
            // YesNoWithTimerDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "YesNoWithTimerDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }    
}
