using System;
using System.Windows.Forms;

using FOG.Common;
using FOG.Interfaces;

using Fog.Extension.Impl;
using Fog.Extension.Properties;

namespace Fog.Extension.TimeManagement
{
  /// <summary>
  /// Команда для управления отображением расчета во времени.
  /// </summary>
  public abstract class TimeStepManagementCommand : FogMxCommand
  {
    #region Constructors

    /// <summary>
    /// Создает новый элемент типа <see cref="TimeStepManagementCommand"/>.
    /// </summary>
    public TimeStepManagementCommand()
      : base()
    {
      ButtonType = FogButtonTypes.FogTool;
      BitmapName = "Fog.Extension.TimeManagement.res.TimeStepManagementCommand.bmp";
      ResetCaptionMessageTooltip();
      CommandName = "FOGTimeManagement_TimeStepManagementCommand";
    }

    #endregion Constructors

    #region Other Methods

    /// <summary>
    /// Устанавливает заголовок, краткую и развернутую подсказку в состояние по умолчанию.
    /// </summary>
    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Empty, 
                               Resources.TIME_STEP_MANAGEMENT_COMMAND);
    }

    #endregion Other Methods

    #region Protected Methods

    /// <summary>
    /// Создает форму, которая будет отображена, когда команда выбрана.
    /// </summary>
    /// <returns>Форма управления отображением расчета во времени.</returns>
    protected override FOGForm CreateMainForm()
    {
      // The form receives the extension so its host buttons bind to the step commands. Its
      // VisibleChanged event drives the subscription to timer updates.
      FOGForm form = new TimeManagementForm(this.Extension);
      form.VisibleChanged += new EventHandler(MainForm_VisibleChanged);
      return form;
    }

    /// <summary>
    /// Обработчик события CurrentProjectChanged.
    /// </summary>
    protected override void OnCurrentProjectChanged()
    {
      // The form is closed whenever the current project changes.
      CloseAttachedDialog();
    }

    /// <summary>
    /// Возвращает, должна ли кнопка быть доступной.
    /// </summary>
    /// <returns>true - если кнопка доступна, false - если недоступна.</returns>
    protected override bool IsEnabled()
    {
      // The command is enabled only for Fog projects that have simulation results.
      return base.IsEnabled() &&
             CurrentProject.ProjectType == ProjectTypes.Fog &&
             CurrentProject.Structure.Simulation != null && 
             CurrentProject.Structure.Simulation.ResultManager.SimulationResultExists;
    }

    /// <summary>
    /// Обработчик события, возникающего при изменении
    /// видимости окна управления расчетом во времени.
    /// </summary>
    private void MainForm_VisibleChanged(object sender, EventArgs e)
    {
      // если текущий проект отсутствует, то
      if (CurrentProject == null)
      {
        // With no project there is no timer, so the method neither subscribes nor unsubscribes.
        return;
      }

      // если симуляция отсутствует, то
      if (CurrentProject.Structure.Simulation == null)
      {
        // With no simulation there is no timer, so the method neither subscribes nor unsubscribes.
        return;
      }

      // если диалог, прикреплен к этой команде
      if (this.IsAttachedDialogVisible())
      {
        // заполняем информацию о расчете
        this.UpdateInfo(0);
        // подписываемся на событие CurrentTimeStepChanged.
        CurrentProject.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepChanged += UpdateInfo;
      }
      else
      {
        // отписываемся от события CurrentTimeStepChanged.
        CurrentProject.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepChanged -= UpdateInfo;
      }
    }

    /// <summary>
    /// Заполняет информацию о текущем расчете.
    /// </summary>
    private void UpdateInfo(long currentTimeStep)
    {
      // This runs as a timer event handler, so any exception is swallowed and the form keeps its
      // last values.
      try
      {
        if (CurrentProject != null)
        {
          // The cast throws if MainForm is not a TimeManagementForm, and that exception is caught
          // below.
          TimeManagementForm form = (TimeManagementForm)this.MainForm;
          if (form != null)
          {
            IFogSimulation sim = CurrentProject.Structure.Simulation;
            if (sim != null)
            {
              IFogResultManager manager = sim.ResultManager;
              ISimulationTimer timer = manager.SimulationTimer;
              if (manager.SimulationResultExists)
              {
                // Step values are treated as seconds and shown as TimeSpan text.
                form.FirstStep = ConvertToTime(timer.FirstTimeStep);
                form.CurrentStep = ConvertToTime(timer.CurrentTimeStep);
                form.LastStep = ConvertToTime(timer.LastTimeStep);
                form.StepCount = timer.TimeStepCount.ToString();
              }
            }
          }
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Преобразует секунды в читаемое время.
    /// </summary>
    private static string ConvertToTime(long seconds)
    {
      // For example, 3725 gives "01:02:05" and 90000 gives "1.01:00:00".
      return TimeSpan.FromSeconds((double)seconds).ToString();
    }

    #endregion Protected Methods
  }
}
