using System;
using FOG.Interfaces;

using Fog.Extension.Impl;
using Fog.Extension.Properties;

namespace Fog.Extension.TimeManagement
{
  /// <summary>
  /// Команда "Перейти к первому временному шагу".
  /// </summary>
  public abstract class FirstTimeStepCommand : FogMxCommand
  {
    #region Constructors

    /// <summary>
    /// Создает новый элемент типа <see cref="FirstTimeStepCommand"/>.
    /// </summary>
    public FirstTimeStepCommand()
      : base()
    {
      BitmapName = "Fog.Extension.TimeManagement.res.FirstTimeStepCommand.bmp";
      ResetCaptionMessageTooltip();
      CommandName = "FOGTimeManagement_FirstTimeStepCommand";
    }

    #endregion Constructors

    #region Other Methods

    /// <summary>
    /// Устанавливает заголовок, краткую и развернутую подсказку в состояние по умолчанию.
    /// </summary>
    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Empty, Resources.FIRST_TIME_STEP_COMMAND);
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
      CurrentProject.Structure.Simulation.ResultManager.SimulationTimer.GoToFirstTimeStep();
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
              // not already the first. Any exception during the check counts as disabled.
              return manager.SimulationResultExists && 
                     !timer.IsAnimationMode && 
                     timer.FirstTimeStep != timer.CurrentTimeStep;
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
