/*
 * Edits two playback settings: how often the animation redraws, always in seconds, and how much
 * simulated time each frame skips, shown in a unit picked from a combo box. The property setters
 * store values and rewrite the matching text box. The OK handler parses both boxes with the
 * current culture and converts the step back to a TimeSpan using the chosen unit. Callers set the
 * properties, call ShowDialog, and read them back only when it returns OK, as
 * TimeManagementSettingsCommand does.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

using FOG.Common;
using FOG.Common.Properties;

namespace Fog.Extension.TimeManagement
{
  /// <summary>
  /// Диалоговое окно настроек воспроизведения расчета.
  /// </summary>
  internal class TimeManagementSettingDialog : FOG.Project.StandardApplicationDialog
  {
    #region Fields
    
    /// <summary>
    /// Redraw period; starts at half a second until a caller sets DemonstrationUpdatePeriod.
    /// </summary>
    private System.TimeSpan m_demoUpdateTimeSpan = System.TimeSpan.FromSeconds(0.5);
    private System.TimeSpan m_demoStepTimeSpan = System.TimeSpan.FromSeconds(0);
    /// <summary>
    /// Unit for showing and parsing the step; it changes only through its setter or the OK handler.
    /// </summary>
    private TimeUnits m_demoStepUnits;
    
    #endregion Fields

    #region Constructors

    /// <summary>
    /// Создает новый элемент типа <see cref="TimeManagementSettingDialog"/>.
    /// </summary>
    public TimeManagementSettingDialog()
      : base()
    {
      this.InitializeComponent();
      // Only the update box is filled here; the step box gets its first value when
      // DemonstrationStep or DemonstrationStepUnits is set.
      this.RefreshDemoUpdateTextBox();
      this.cmbDemoStepUnits.Items.Clear();
      this.cmbDemoStepUnits.AddNamedItem(Resources.TIME_SECONDS, TimeUnits.tuSeconds);
      this.cmbDemoStepUnits.AddNamedItem(Resources.TIME_MINUTES, TimeUnits.tuMinutes);
      this.cmbDemoStepUnits.AddNamedItem(Resources.TIME_HOURS, TimeUnits.tuHours);
      this.cmbDemoStepUnits.AddNamedItem(Resources.TIME_DAYS, TimeUnits.tuDays);
      this.cmbDemoStepUnits.AutoAdjustControl(true, true, true);
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Получает или задает частоту обновления экрана с объектами для анимации расчета.
    /// </summary>
    public TimeSpan DemonstrationUpdatePeriod
    {
      get
      {
        return m_demoUpdateTimeSpan;
      }
      set
      {
        m_demoUpdateTimeSpan = value;
        this.RefreshDemoUpdateTextBox();
      }
    }

    /// <summary>
    /// Получает или задает интервал времени, который пропускается между одной стадией анимации расчета и следующей.
    /// </summary>
    public TimeSpan DemonstrationStep
    {
      get
      {
        return m_demoStepTimeSpan;
      }
      set
      {
        m_demoStepTimeSpan = value;
        this.RefreshDemoStepTextBox();
      }
    }

    /// <summary>
    /// Получает или задает единицы измерения интервала времени, который пропускается
    /// между одной стадией анимации расчета и следующей.
    /// </summary>
    public TimeUnits DemonstrationStepUnits
    {
      get
      {
        return m_demoStepUnits;
      }
      set
      {
        // Setting the unit re-renders the stored step in that unit without changing the TimeSpan
        // itself.
        m_demoStepUnits = value;
        this.RefreshDemoStepTextBox();
      }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Обновляет текст частоты обновления экрана для анимации расчета.
    /// </summary>
    private void RefreshDemoUpdateTextBox()
    {
      // Formatted with the current culture's decimal separator, the same format btnOK_Click
      // parses, so the text round-trips.
      txtDemonstationUpdateTime.Text = m_demoUpdateTimeSpan.TotalSeconds.ToString(CultureInfo.CurrentCulture.NumberFormat);
    }

    /// <summary>
    /// Обновляет текст интервала времени, который пропускается между одной
    /// стадией анимации расчета и следующей.
    /// </summary>
    private void RefreshDemoStepTextBox()
    {
      double val = 0;
      // Converts the stored step to the chosen unit; for example, 90 seconds in minutes gives
      // TotalMinutes = 1.5. A unit outside these four cases leaves val at 0.
      switch (m_demoStepUnits)
      {
        case TimeUnits.tuSeconds:
          val = m_demoStepTimeSpan.TotalSeconds;
          break;
        case TimeUnits.tuMinutes:
          val = m_demoStepTimeSpan.TotalMinutes;
          break;
        case TimeUnits.tuHours:
          val = m_demoStepTimeSpan.TotalHours;
          break;
        case TimeUnits.tuDays:
          val = m_demoStepTimeSpan.TotalDays;
          break;
      }
      // Keeps the combo box matching the unit the number is written in.
      this.cmbDemoStepUnits.SelectItemByValue(m_demoStepUnits);
      // Rounding to one decimal can alter the value on the next OK: 100 seconds shows as 1.7
      // minutes, and saving gives 102 seconds.
      val = Math.Round(val, 1);
      txtDemoStep.Text = val.ToString(CultureInfo.CurrentCulture.NumberFormat);
    }

    /// <summary>
    /// Сохраняет настройки и закрывает диалоговое окно.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e)
    {
      NumberFormatInfo numInfo = CultureInfo.CurrentCulture.NumberFormat;
      double newDemoUpdateSeconds = 0, newDemoStep = 0;
      // NumberStyles.Float accepts a sign, a decimal point and an exponent, but not thousands
      // separators; if either box fails to parse, neither field is changed.
      if (!double.TryParse(txtDemonstationUpdateTime.Text, NumberStyles.Float, numInfo, out newDemoUpdateSeconds) ||
          !double.TryParse(txtDemoStep.Text, NumberStyles.Float, numInfo, out newDemoStep))
      {
        // The message is filled with the culture's decimal separator to show the expected format;
        // returning here keeps the dialog open for correction.
        CommonUtils.ShowErrorMessage(this, string.Format(FOG.Common.Properties.Resources.ERROR_TIME_IN_SECONDS_FORMAT_TEMPLATE, numInfo.NumberDecimalSeparator));
        return;
      }
      // TimeSpan.FromSeconds throws for values outside the TimeSpan range, so the handler stops
      // before the dialog closes.
      m_demoUpdateTimeSpan = System.TimeSpan.FromSeconds(newDemoUpdateSeconds);
      m_demoStepUnits = (TimeUnits)this.cmbDemoStepUnits.GetSelectedValue();
      // Parses the number in the unit now selected, not in the unit used when the box was filled,
      // so changing the unit alone reinterprets the same number.
      switch (m_demoStepUnits)
      {
        case TimeUnits.tuSeconds:
          m_demoStepTimeSpan = System.TimeSpan.FromSeconds(newDemoStep);
          break;
        case TimeUnits.tuMinutes:
          m_demoStepTimeSpan = System.TimeSpan.FromMinutes(newDemoStep);
          break;
        case TimeUnits.tuHours:
          m_demoStepTimeSpan = System.TimeSpan.FromHours(newDemoStep);
          break;
        case TimeUnits.tuDays:
          m_demoStepTimeSpan = System.TimeSpan.FromDays(newDemoStep);
          break;
      }

      // Set only after both fields are updated, so a caller that sees OK reads the new values.
      DialogResult = DialogResult.OK;
      this.Close();
    }

    #region Component Designer generated code

    /// <summary>
    /// Освобождает ресурсы, занятые дочерними элементами
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeManagementSettingDialog));
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.txtDemonstationUpdateTime = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.txtDemoStep = new System.Windows.Forms.TextBox();
      this.cmbDemoStepUnits = new FOG.Common.FOGKeyValueCombobox();
      this.SuspendLayout();
      // 
      // btnOK
      // 
      resources.ApplyResources(this.btnOK, "btnOK");
      this.btnOK.Name = "btnOK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(btnOK_Click);
      // 
      // btnCancel
      // 
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.CausesValidation = false;
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // txtDemonstationUpdateTime
      // 
      resources.ApplyResources(this.txtDemonstationUpdateTime, "txtDemonstationUpdateTime");
      this.txtDemonstationUpdateTime.Name = "txtDemonstationUpdateTime";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // txtDemoStep
      // 
      resources.ApplyResources(this.txtDemoStep, "txtDemoStep");
      this.txtDemoStep.Name = "txtDemoStep";
      // 
      // cmbDemoStepUnits
      // 
      this.cmbDemoStepUnits.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cmbDemoStepUnits.FormattingEnabled = true;
      resources.ApplyResources(this.cmbDemoStepUnits, "cmbDemoStepUnits");
      this.cmbDemoStepUnits.Name = "cmbDemoStepUnits";
      // 
      // TimeManagementSettingDialog
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.CancelButton = this.btnCancel;
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.cmbDemoStepUnits);
      this.Controls.Add(this.txtDemoStep);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.txtDemonstationUpdateTime);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.label2);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.Name = "TimeManagementSettingDialog";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion

    #endregion Methods

    #region Controls

    private System.ComponentModel.IContainer components;
    private Button btnOK;
    private Button btnCancel;
    private Label label1;
    private TextBox txtDemonstationUpdateTime;
    private Label label2;
    private Label label3;
    private Label label4;
    private TextBox txtDemoStep;
    private FOGKeyValueCombobox cmbDemoStepUnits;
    
    #endregion Controls
  }
}
