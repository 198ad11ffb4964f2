/*
 * Provides the panel that drives time-step playback: seven host buttons and four read-only-style
 * text boxes showing the first, current and last step and the step count. The constructor binds
 * each host button to a command type through the extension's ButtonManager, and Dispose removes
 * exactly the same seven bindings, so the two lists must stay in step. The four string properties
 * only pass text to and from the boxes; TimeStepManagementCommand.UpdateInfo fills them whenever
 * the current time step changes.
 */
using System.Windows.Forms;

using FOG.Common;
using FOG.Interfaces;

using Fog.Extension.Impl;
using Fog.Extension.Properties;

namespace Fog.Extension.TimeManagement
{
  /// <summary>
  /// Форма для управления отображением расчета во времени.
  /// </summary>
  public class TimeManagementForm : FOGForm
  {
    #region Fields

    /// <summary>
    /// Extension whose ButtonManager holds the button bindings; null means nothing was registered,
    /// and Dispose then skips unregistering.
    /// </summary>
    private FOG.Interfaces.IFogExtension m_fogExtension;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Создает новый элемент типа <see cref="TimeManagementForm"/>.
    /// </summary>
    public TimeManagementForm(IFogExtension fogExtension) : base()
    {
      // Must run before registration, because the host controls passed to RegisterNETControl are
      // created here and would otherwise still be null.
      InitializeComponent();
      m_fogExtension = fogExtension;

      // A form built without an extension still shows its controls, but none of its buttons is
      // bound to a command.
      if (m_fogExtension != null)
      {
        // Each button is keyed by the COM ProgID of its command type, taken from a ProgIdAttribute
        // if present or else the full type name; the same key must be used in Dispose to
        // unregister it.
        m_fogExtension.ButtonManager.RegisterNETControl(System.Runtime.InteropServices.Marshal.GenerateProgIdForType(typeof(FirstTimeStepCommand)), chbFirstStep);
        m_fogExtension.ButtonManager.RegisterNETControl(System.Runtime.InteropServices.Marshal.GenerateProgIdForType(typeof(PreviousTimeStepCommand)), chbPreviousStep);
        m_fogExtension.ButtonManager.RegisterNETControl(System.Runtime.InteropServices.Marshal.GenerateProgIdForType(typeof(RunTimeDemonstrationCommand)), chbStart);
        m_fogExtension.ButtonManager.RegisterNETControl(System.Runtime.InteropServices.Marshal.GenerateProgIdForType(typeof(PauseTimeDemonstrationCommand)), chbPause);
        m_fogExtension.ButtonManager.RegisterNETControl(System.Runtime.InteropServices.Marshal.GenerateProgIdForType(typeof(StopTimeDemonstrationCommand)), chbStop);
        m_fogExtension.ButtonManager.RegisterNETControl(System.Runtime.InteropServices.Marshal.GenerateProgIdForType(typeof(NextTimeStepCommand)), chbNextStep);
        m_fogExtension.ButtonManager.RegisterNETControl(System.Runtime.InteropServices.Marshal.GenerateProgIdForType(typeof(LastTimeStepCommand)), chbLastStep);
      }
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Дата первого временного шага.
    /// </summary>
    public string FirstStep
    {
      get
      {
        return txtFirstStep.Text;
      }
      set
      {
        // A null value becomes an empty string, so the box is cleared rather than left with old
        // text; the other three setters follow the same rule.
        txtFirstStep.Text = value ?? string.Empty;
      }
    }

    /// <summary>
    /// Дата текущего временного шага.
    /// </summary>
    public string CurrentStep
    {
      get
      {
        return txtCurrentStep.Text;
      }
      set
      {
        txtCurrentStep.Text = value ?? string.Empty;
      }
    }

    /// <summary>
    /// Дата последнего временного шага.
    /// </summary>
    public string LastStep
    {
      get
      {
        return txtLastStep.Text;
      }
      set
      {
        txtLastStep.Text = value ?? string.Empty;
      }
    }

    /// <summary>
    /// Число временных шагов.
    /// </summary>
    public string StepCount
    {
      get
      {
        return txtStepCount.Text;
      }
      set
      {
        txtStepCount.Text = value ?? string.Empty;
      }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Освобождает ресурсы, занятые дочерними элементами
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Bindings are released only on an explicit Dispose, not from a finalizer, because the
      // ButtonManager is a managed object that may already be gone.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
        // Uses the same seven command-type and control pairs as the constructor, so each binding
        // made there is removed here.
        if (m_fogExtension != null)
        {
          m_fogExtension.ButtonManager.UnregisterNETControl(System.Runtime.InteropServices.Marshal.GenerateProgIdForType(typeof(FirstTimeStepCommand)), chbFirstStep);
          m_fogExtension.ButtonManager.UnregisterNETControl(System.Runtime.InteropServices.Marshal.GenerateProgIdForType(typeof(PreviousTimeStepCommand)), chbPreviousStep);
          m_fogExtension.ButtonManager.UnregisterNETControl(System.Runtime.InteropServices.Marshal.GenerateProgIdForType(typeof(RunTimeDemonstrationCommand)), chbStart);
          m_fogExtension.ButtonManager.UnregisterNETControl(System.Runtime.InteropServices.Marshal.GenerateProgIdForType(typeof(PauseTimeDemonstrationCommand)), chbPause);
          m_fogExtension.ButtonManager.UnregisterNETControl(System.Runtime.InteropServices.Marshal.GenerateProgIdForType(typeof(StopTimeDemonstrationCommand)), chbStop);
          m_fogExtension.ButtonManager.UnregisterNETControl(System.Runtime.InteropServices.Marshal.GenerateProgIdForType(typeof(NextTimeStepCommand)), chbNextStep);
          m_fogExtension.ButtonManager.UnregisterNETControl(System.Runtime.InteropServices.Marshal.GenerateProgIdForType(typeof(LastTimeStepCommand)), chbLastStep);
        }
        // Clearing the reference makes a second Dispose call skip the unregistration block.
        m_fogExtension = null;
      }

      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeManagementForm));
      this.txtStepCount = new System.Windows.Forms.TextBox();
      this.txtLastStep = new System.Windows.Forms.TextBox();
      this.txtCurrentStep = new System.Windows.Forms.TextBox();
      this.txtFirstStep = new System.Windows.Forms.TextBox();
      this.lblStepCount = new System.Windows.Forms.Label();
      this.lblLastStep = new System.Windows.Forms.Label();
      this.lblCurrentStep = new System.Windows.Forms.Label();
      this.lblFirstStep = new System.Windows.Forms.Label();
      this.chbFirstStep = new FOGHostControl();
      this.chbPreviousStep = new FOGHostControl();
      this.chbStart = new FOGHostControl();
      this.chbPause = new FOGHostControl();
      this.chbStop = new FOGHostControl();
      this.chbNextStep = new FOGHostControl();
      this.chbLastStep = new FOGHostControl();
      this.SuspendLayout();
      // 
      // txtStepCount
      // 
      resources.ApplyResources(this.txtStepCount, "txtStepCount");
      this.txtStepCount.Name = "txtStepCount";
      // 
      // txtLastStep
      // 
      resources.ApplyResources(this.txtLastStep, "txtLastStep");
      this.txtLastStep.Name = "txtLastStep";
      // 
      // txtCurrentStep
      // 
      resources.ApplyResources(this.txtCurrentStep, "txtCurrentStep");
      this.txtCurrentStep.Name = "txtCurrentStep";
      // 
      // txtFirstStep
      // 
      resources.ApplyResources(this.txtFirstStep, "txtFirstStep");
      this.txtFirstStep.Name = "txtFirstStep";
      // 
      // lblStepCount
      // 
      resources.ApplyResources(this.lblStepCount, "lblStepCount");
      this.lblStepCount.Name = "lblStepCount";
      // 
      // lblLastStep
      // 
      resources.ApplyResources(this.lblLastStep, "lblLastStep");
      this.lblLastStep.Name = "lblLastStep";
      // 
      // lblCurrentStep
      // 
      resources.ApplyResources(this.lblCurrentStep, "lblCurrentStep");
      this.lblCurrentStep.Name = "lblCurrentStep";
      // 
      // lblFirstStep
      // 
      resources.ApplyResources(this.lblFirstStep, "lblFirstStep");
      this.lblFirstStep.Name = "lblFirstStep";
      // 
      // chbFirstStep
      // 
      this.chbFirstStep.AutoCheck = true;
      this.chbFirstStep.Image = null;
      resources.ApplyResources(this.chbFirstStep, "chbFirstStep");
      this.chbFirstStep.Name = "chbFirstStep";
      this.chbFirstStep.UseVisualStyleBackColor = true;
      // 
      // chbPreviousStep
      // 
      this.chbPreviousStep.AutoCheck = true;
      this.chbPreviousStep.Image = null;
      resources.ApplyResources(this.chbPreviousStep, "chbPreviousStep");
      this.chbPreviousStep.Name = "chbPreviousStep";
      this.chbPreviousStep.UseVisualStyleBackColor = true;
      // 
      // chbStart
      // 
      this.chbStart.AutoCheck = true;
      this.chbStart.Image = null;
      resources.ApplyResources(this.chbStart, "chbStart");
      this.chbStart.Name = "chbStart";
      this.chbStart.UseVisualStyleBackColor = true;
      // 
      // chbPause
      // 
      this.chbPause.AutoCheck = true;
      this.chbPause.Image = null;
      resources.ApplyResources(this.chbPause, "chbPause");
      this.chbPause.Name = "chbPause";
      this.chbPause.UseVisualStyleBackColor = true;
      // 
      // chbStop
      // 
      this.chbStop.AutoCheck = true;
      this.chbStop.Image = null;
      resources.ApplyResources(this.chbStop, "chbStop");
      this.chbStop.Name = "chbStop";
      this.chbStop.UseVisualStyleBackColor = true;
      // 
      // chbNextStep
      // 
      this.chbNextStep.AutoCheck = true;
      this.chbNextStep.Image = null;
      resources.ApplyResources(this.chbNextStep, "chbNextStep");
      this.chbNextStep.Name = "chbNextStep";
      this.chbNextStep.UseVisualStyleBackColor = true;
      // 
      // chbLastStep
      // 
      this.chbLastStep.AutoCheck = true;
      this.chbLastStep.Image = null;
      resources.ApplyResources(this.chbLastStep, "chbLastStep");
      this.chbLastStep.Name = "chbLastStep";
      this.chbLastStep.UseVisualStyleBackColor = true;
      // 
      // TimeManagementForm
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.chbFirstStep);
      this.Controls.Add(this.chbPreviousStep);
      this.Controls.Add(this.chbStart);
      this.Controls.Add(this.chbPause);
      this.Controls.Add(this.chbStop);
      this.Controls.Add(this.chbNextStep);
      this.Controls.Add(this.chbLastStep);
      this.Controls.Add(this.lblFirstStep);
      this.Controls.Add(this.txtFirstStep);
      this.Controls.Add(this.lblCurrentStep);
      this.Controls.Add(this.txtCurrentStep);
      this.Controls.Add(this.lblLastStep);
      this.Controls.Add(this.txtLastStep);
      this.Controls.Add(this.lblStepCount);
      this.Controls.Add(this.txtStepCount);
      this.Name = "TimeManagementForm";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion


    #endregion Methods

    #region Controls

    /// <summary>
    /// Never assigned by InitializeComponent, so Dispose must check it for null before disposing
    /// it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private Label lblCurrentStep;
    private Label lblFirstStep;
    private Label lblStepCount;
    private Label lblLastStep;
    /// <summary>
    /// Host controls created in InitializeComponent; each one is bound in the constructor to the
    /// command named by its ProgID.
    /// </summary>
    private FOGHostControl chbFirstStep;
    private FOGHostControl chbPreviousStep;
    private FOGHostControl chbStart;
    private FOGHostControl chbPause;
    private FOGHostControl chbStop;
    private FOGHostControl chbNextStep;
    private FOGHostControl chbLastStep;
    private TextBox txtStepCount;
    private TextBox txtLastStep;
    private TextBox txtCurrentStep;
    private TextBox txtFirstStep;

    #endregion Controls
  }
}
