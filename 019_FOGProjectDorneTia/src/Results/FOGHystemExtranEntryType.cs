/*
 * Lists the kinds of result entries, from None through pipe, manhole, basin, 2D and frequency
 * quantities.
 */
namespace FOG.Project.DorneTia.Results
{
    /// <summary>
    /// No member has an explicit value, so None is 0 and each following member is one higher; for
    /// example, ManholeWaterLevel is 5. Inserting or reordering members shifts the numbers of all
    /// later ones.
    /// </summary>
    public enum FOGHystemExtranEntryType
    {
      None,
      PipeFlow,
      PipeVelocity,
      PipeUpperWaterLevel,
      PipeLowerWaterLevel,

			ManholeWaterLevel,
			BasinStorageLevel,
			TimeStep,

			MaxPipeFlow,
			MaxPipeVelocity,
			PipeDesignCapacity,
			PipeDesignVelocity,
			PipeDwfFlow,
			PipeDwfVelocity,
			MaxPipeUpperWaterLevel,
			MaxPipeLowerWaterLevel,
			MaxManholeWaterLevel,
			MaxManholeOverflowVolume,
			EndManholeOverflowVolume,
			ManholeOverflowDuration,
			MaxPipeDwfUpperWaterLevel,
			MaxPipeDwfLowerWaterLevel,
			ManholeOverflowVolumeEnd,
			ManholeFillingDuration,
			PipeLowerCapacityUtilization,
			PipeUpperCapacityUtilization,
			PipeStabilityIndex,
    
			Runoff2D,
			Inflow2D,
			ManholeDwfWaterlevel,
			ManholeLzFillingFrequency,
	
			ManholeLzOverflowFrequency,
			ManholeLzFloodingFrequency,
			ManholeLzAllowedOverflowFrequency,
			ManholeLzStateClassOverflow,
			ManholeLzStateClassFlooding,
			PipeFroudeNumber,
		}
}
