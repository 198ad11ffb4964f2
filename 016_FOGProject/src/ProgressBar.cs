/*
 * Shows a modal progress dialog whose Load handler drives an IFOGProgress worker on the UI thread.
 * Start opens the form. Load calls Started, then calls Stepped until it returns a negative value,
 * adding each result to a running total shown on the bar. Callers size the bar through CountSteps
 * and ScaleFactor, and either setter restarts progress at zero. Cancel or Escape asks for
 * confirmation, then calls Aborted and closes the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project
{
  internal class ProgressBar : StandardApplicationDialog, IFOGProgressUI
  {
    private readonly IFOGProgress m_fogProgress = null;
    private Int64 m_count = 0;
    private Int64 m_currentProgress = 0;
    /// <summary>
    /// Divisor that maps the Int64 total onto the Int32 bar range; it must stay nonzero, because
    /// both setters and StepInternally divide by it.
    /// </summary>
    private Int64 m_scaleFactor = 1;
        private System.Windows.Forms.Label currentFileNameLabel;
    /// <summary>
    /// Set true only when the user confirms an abort; Stop then skips filling the bar.
    /// </summary>
    private bool m_aborted = false;
    private readonly IWin32Window m_parent = null;

    #region Constructor and disposing
    public ProgressBar(IFOGProgress fogProgress, IWin32Window parent)
      : this(fogProgress)
    {
      m_parent = parent;
    }

    public ProgressBar(IFOGProgress fogProgress)
    {
      InitializeComponent();

      m_fogProgress = fogProgress;
      this.Text = String.Empty;
      this.messageLabel.Text = String.Empty;
    }
    #endregion

    #region IFOGProgressUI Members

    void IFOGProgressUI.Start()
    {
      Application.DoEvents();

      if (m_parent == null)
        this.ShowDialog();
      else
        this.ShowDialog(m_parent);
    }

    /// <summary>
    /// On normal completion the bar is filled to Maximum and messages are pumped so the full bar is
    /// drawn before Close; after a confirmed abort the dialog closes at once.
    /// </summary>
    private void Stop()
    {
      if (!m_aborted)
      {
        Application.DoEvents();
        progressBar1.Value = progressBar1.Maximum;
        Application.DoEvents();
      }
      this.Close();
    }

    /// <summary>
    /// Shows total / ScaleFactor, clamped to Maximum: with ScaleFactor 1000 and Maximum 1000, a
    /// total of 2500 shows 2, and a total of 1200000 shows 1000.
    /// </summary>
    public void StepInternally(Int64 progressStepResult)
    {
      Application.DoEvents();
      m_currentProgress += progressStepResult;

      // Integer division truncates, so a partial unit of ScaleFactor appears only once it
      // completes.
      Int32 k = (Int32)(m_currentProgress / m_scaleFactor);
      if (k <= progressBar1.Maximum)
        progressBar1.Value = k;
      else
        progressBar1.Value = progressBar1.Maximum;
    }


    /// <summary>
    /// Setting the count resets the bar and sizes Maximum as count / ScaleFactor; for example,
    /// 1000000 steps with ScaleFactor 1000 gives Maximum 1000.
    /// </summary>
    Int64 IFOGProgressUI.CountSteps //CountSteps
    {
      set
      {
        m_count = value;
        progressBar1.Value = 0;
        progressBar1.Maximum = (Int32)(m_count / m_scaleFactor);
        m_currentProgress = 0;
      }
      get
      {
        return m_count;
      }
    }

    /// <summary>
    /// Recomputes Maximum from the current count, so the two setters can come in either order.
    /// </summary>
    Int64 IFOGProgressUI.ScaleFactor //ScaleFactor
    {
      set
      {
        m_scaleFactor = value;
        progressBar1.Value = 0;
        progressBar1.Maximum = (Int32)(m_count / m_scaleFactor);
        m_currentProgress = 0;
      }
      get
      {
        return m_scaleFactor;
      }
    }

    String IFOGProgressUI.CurrentProgressText
    {
      set
      {
        this.Focus();
        currentFileNameLabel.Text = value;
        Application.DoEvents();
      }
      get
      {
        this.Focus();
        Application.DoEvents();
        return currentFileNameLabel.Text;
      }
    }

    String IFOGProgressUI.Message //Message
    {
      set
      {
        this.Focus();
        messageLabel.Text = value;
        Application.DoEvents();
      }
      get
      {
        this.Focus();
        Application.DoEvents();
        return messageLabel.Text;
      }
    }

    String IFOGProgressUI.Caption //Caption
    {
      set
      {
        this.Focus();
        this.Text = value;
        Application.DoEvents();
      }
      get
      {
        this.Focus();
        Application.DoEvents();
        return this.Text;
      }
    }

    #endregion

    #region Accessory functions
    /// <summary>
    /// The whole job runs inside this handler; DoEvents in StepInternally keeps the form and its
    /// Cancel button responsive. The loop ends only when Stepped returns a negative value.
    /// </summary>
    private void ProgressBar_Load(object sender, EventArgs e)
    {
      this.Visible = true;
      this.Focus();

      this.Cursor = Cursors.WaitCursor;
      Application.DoEvents();

      Int64 progressStepResult = m_fogProgress.Started();
      if (progressStepResult < 0)
      {
        Stop();
        return;
      }

      while ((progressStepResult = m_fogProgress.Stepped()) >= 0)
      {
        this.Focus();
        this.Cursor = Cursors.WaitCursor;

        StepInternally(progressStepResult);
      }

      Stop();
    }

    private void cancelButton_Click(object sender, EventArgs e)
    {
      this.Focus();

      this.Cursor = Cursors.Default;
      ProcessAborting();
    }

    private void ProgressBar_KeyDown(object sender, KeyEventArgs e)
    {
      Application.DoEvents();
      if (e.KeyCode == Keys.Escape)
      {
        ProcessAborting();
      }
      Application.DoEvents();
    }

    /// <summary>
    /// Only a Yes answer tells the worker through Aborted and closes the dialog.
    /// </summary>
    private void ProcessAborting()
    {
      m_aborted = false;
      Application.DoEvents();
      if (MessageBox.Show(this, Resources.QUESTION_FOR_ABORT_OPERATION, Resources.QUESTION_CAPTION,
                         MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        Application.DoEvents();
        m_aborted = true;

        m_fogProgress.Aborted();

        Stop();

        Application.DoEvents();
      }
    }
    #endregion

    #region Windows Forms Designer generated code

    private IContainer components = null;
    private System.Windows.Forms.ProgressBar progressBar1;
    public System.Windows.Forms.Label messageLabel;
    private System.Windows.Forms.Button cancelButton;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    private void InitializeComponent()
    {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOG.Project.ProgressBar));
      this.progressBar1 = new System.Windows.Forms.ProgressBar();
      this.messageLabel = new System.Windows.Forms.Label();
      this.cancelButton = new System.Windows.Forms.Button();
      this.currentFileNameLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // progressBar1
      // 
      resources.ApplyResources(this.progressBar1, "progressBar1");
      this.progressBar1.BackgroundImage = null;
      this.progressBar1.Font = null;
      this.progressBar1.Name = "progressBar1";
      this.progressBar1.UseWaitCursor = true;
      // 
      // messageLabel
      // 
      resources.ApplyResources(this.messageLabel, "messageLabel");
      this.messageLabel.Name = "messageLabel";
      this.messageLabel.UseWaitCursor = true;
      // 
      // cancelButton
      // 
      resources.ApplyResources(this.cancelButton, "cancelButton");
      this.cancelButton.BackgroundImage = null;
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Font = null;
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.UseWaitCursor = true;
      this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
      // 
      // currentFileNameLabel
      // 
      resources.ApplyResources(this.currentFileNameLabel, "currentFileNameLabel");
      this.currentFileNameLabel.Font = null;
      this.currentFileNameLabel.Name = "currentFileNameLabel";
      this.currentFileNameLabel.UseWaitCursor = true;
      // 
      // ProgressBar
      // 
      resources.ApplyResources(this, "$this");
      this.BackgroundImage = null;
      this.CancelButton = this.cancelButton;
      this.ControlBox = false;
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.currentFileNameLabel);
      this.Controls.Add(this.messageLabel);
      this.Controls.Add(this.progressBar1);
      this.Font = null;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "ProgressBar";
      this.UseWaitCursor = true;
      this.Load += new System.EventHandler(this.ProgressBar_Load);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProgressBar_KeyDown);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
