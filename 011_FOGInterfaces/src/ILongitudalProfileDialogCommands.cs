namespace FOG.Interfaces
{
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
        FogChartToolCode Mode { set; }
    }
}
