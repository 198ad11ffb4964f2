using FOG.Interfaces;

namespace FOG.Project
{
    /// <summary>
    /// What a file copying process returns from StartProcess: the progress session results under
    /// the names copying gives them.
    /// </summary>
    public enum FogFileCopyResultCodes
    {
        Success = FogCalculationProgressSessionResults.Normal,
        NoFilesCopied = FogCalculationProgressSessionResults.CalculationStartError,
        NoSourceSelected = FogCalculationProgressSessionResults.Aborted
    }
}
