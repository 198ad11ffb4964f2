using System;
using FOG.Interfaces;

using Fog.Extension.Impl;
using Fog.Extension.Properties;

namespace Fog.Extension.TimeManagement
{
  /// <summary>
  /// Команда "Перейти к следующему временному шагу".
  /// </summary>
  public abstract class NextTimeStepCommand : FogMxCommand
  {
    #region Constructors

    /// <summary>
    /// Создает новый элемент типа <see cref="NextTimeStepCommand"/>.
    /// </summary>
    public NextTimeStepCommand()
      : base()
    {
      BitmapName = "Fog.Extension.TimeManagement.res.NextTimeStepCommand.bmp";
      ResetCaptionMessageTooltip();
      CommandName = "FOGTimeManagement_NextTimeStepCommand";
    }

    #endregion Constructors

    #region Other Methods

    /// <summary>
    /// Устанавливает заголовок, краткую и развернутую подсказку в состояние по умолчанию.
    /// </summary>
    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Empty, Resources.NEXT_TIME_STEP_COMMAND);
    }

    #endregion Other Methods

    #region Protected Methods

    /// <summary>
    /// Выполняет действие при клике на кнопке.
    /// </summary>
    protected override void OnClicked()
    {
      // There are no null checks here. IsEnabled returns false unless a simulation with results
      // exists.
      CurrentProject.Structure.Simulation.ResultManager.SimulationTimer.GoToNextTimeStep();
    }

    /// <summary>
    /// Возвращает, доступна ли команда.
    /// </summary>
    /// <returns>true - если команда доступна, иначе false.</returns>
    protected override bool IsEnabled()
    {
      // HystemExtran projects never enable this command.
      if (base.IsEnabled() && !this.IsCurrentProjectHystemExtran)
      {
        try
        {
          IFogSimulation sim = CurrentProject.Structure.Simulation;
          if (sim != null)
          {
            IFogResultManager manager = sim.ResultManager;
            ISimulationTimer timer = manager.SimulationTimer;
            if (manager != null)
            {
              // Enabled only when results exist, no animation is running and the current step is
              // not yet the last. Any exception during the check counts as disabled.
              return manager.SimulationResultExists && 
                     !timer.IsAnimationMode && 
                     timer.CurrentTimeStep != timer.LastTimeStep;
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
