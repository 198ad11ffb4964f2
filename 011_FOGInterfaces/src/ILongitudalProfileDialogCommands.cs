/*
 * Contract through which commands and tools drive the longitudinal profile dialog: LoadData hands
 * over a dataset, each level change runs as a RunCommand method returning an ICommandResult, and
 * the chart tool mode is set.
 */
namespace FOG.Interfaces
{
  /// <summary>
  /// The level commands of the longitudinal profile dialog, as the commands and tools reach it.
  /// </summary>
  public interface ILongitudalProfileDialogCommands
  {
    bool IsNotProjectSpecified { get; }

    void LoadData(ILongitudinalProfileDataset longitudinalProfileDataset);

    ICommandResult RunCommandBottomManholeToGroundLevel(double height);

    ICommandResult RunCommandBottomManholeToPipes();

    ICommandResult RunCommandChangeManholeStatus(fogMeasurementTypes from, fogMeasurementTypes to);

    ICommandResult RunCommandChangePipesStatus(fogMeasurementTypes from, fogMeasurementTypes to);

    ICommandResult RunCommandHightManholeByBottom(double height);

    ICommandResult RunCommandHightManholeByTop(double height);

    ICommandResult RunCommandInterpolateBottomManhole();

    ICommandResult RunCommandInterpolateBottomPipe();

    ICommandResult RunCommandInterpolateTopManhole();

    ICommandResult RunCommandInterpolateTopPipe();

    ICommandResult RunCommandPipesToBottomManhole();

    ICommandResult RunCommandTopManholeToGroundLevel();

    /// <summary>
    /// Write-only, so callers can switch the chart tool mode but cannot read it back.
    /// </summary>
    FogChartToolCode Mode { set; }
  }
}
