/*
 * Opens the playback settings dialog, pre-filled from the simulation timer's animation interval
 * and step and from a unit remembered by the command. If the dialog returns OK, the unit is kept
 * and both values are written back to the timer; on cancel the timer is left unchanged. IsEnabled
 * allows the command only when results exist, no animation is running, and the project is not the
 * Hystem-Extran type.
 */
using System;
using System.Windows.Forms;

using FOG.Interfaces;

using Fog.Extension.Impl;
using Fog.Extension.Properties;

namespace Fog.Extension.TimeManagement
{
  /// <summary>
  /// Команда вызова диалогового окна, выполняющего настройки отображения расчета во времени.
  /// </summary>
  public abstract class TimeManagementSettingsCommand : FogMxCommand
  {
    #region Class Data
    
    /// <summary>
    /// Display unit for the step; the timer stores only the TimeSpan, so the unit is kept here
    /// between clicks of this command instance.
    /// </summary>
    private TimeUnits m_demoStepUnits;

    #endregion Class Data

    #region Constructors

    /// <summary>
    /// Создает новый элемент типа <see cref="TimeManagementSettingsCommand"/>.
    /// </summary>
    public TimeManagementSettingsCommand()
      : base()
    {
      BitmapName = "Fog.Extension.TimeManagement.res.TimeManagementSettingsCommand.bmp";
      ResetCaptionMessageTooltip();
      CommandName = "FOGTimeManagement_TimeManagementSettingsCommand";
    }

    #endregion Constructors

    #region Other Methods

    /// <summary>
    /// Устанавливает заголовок, краткую и развернутую подсказку в состояние по умолчанию.
    /// </summary>
    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Empty, 
                               Resources.TIME_MANAGEMENT_SETTING_CAPTION,
                               Resources.TIME_MANAGEMENT_SETTING_MESSAGE,
                               Resources.TIME_MANAGEMENT_SETTING_TOOLTIP);
    }

    #endregion Other Methods

    #region Protected Methods

    /// <summary>
    /// Выполняет действие при клике на кнопке
    /// </summary>
    protected override void OnClicked()
    {
      using (TimeManagementSettingDialog setting = new TimeManagementSettingDialog())
      {
        // The timer is fetched inside the using block, so all reads and writes happen before the
        // dialog is disposed.
        ISimulationTimer timer = CurrentProject.Structure.Simulation.ResultManager.SimulationTimer;

        setting.DemonstrationUpdatePeriod = timer.AnimationTimerUpdateInterval;
        setting.DemonstrationStep = timer.AnimationStep;
        // Set after the step, so this setter's refresh shows the timer's step in the remembered
        // unit.
        setting.DemonstrationStepUnits = m_demoStepUnits;

        if (setting.ShowDialog(Context.ApplicationWnd) == DialogResult.OK)
        {
          // Saving the unit lets the next opening show the step in the same unit the user chose.
          m_demoStepUnits = setting.DemonstrationStepUnits;
          timer.AnimationTimerUpdateInterval = setting.DemonstrationUpdatePeriod;
          timer.AnimationStep = setting.DemonstrationStep;
        }
      }
    }

    /// <summary>
    /// Возвращает, доступна ли команда.
    /// </summary>
    /// <returns>
    /// true - если команда доступна, иначе false.
    /// </returns>
    protected override bool IsEnabled()
    {
      if (base.IsEnabled() && !this.IsCurrentProjectHystemExtran)
      {
        try
        {
          IFogSimulation sim = CurrentProject.Structure.Simulation;
          if (sim != null)
          {
            IFogResultManager manager = sim.ResultManager;
            if (manager != null)
            {
              // Disabled while animation runs, so the interval and step are not changed
              // mid-playback; a missing timer or any thrown exception also leaves the command
              // disabled.
              return manager.SimulationResultExists && !manager.SimulationTimer.IsAnimationMode;
            }
          }
        }
        catch (Exception)
        {
        }
      }

      return false;
    }

    #endregion Protected Methods
  }
}
