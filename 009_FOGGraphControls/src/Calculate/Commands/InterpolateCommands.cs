/*
 * Changes the status of manhole and pipe levels and fills levels from interpolators supplied by
 * the ObjectCommands base, over the dataset's manhole and pipe arrays. As in AssignValueCommands,
 * each command processes every element or, when the array reports a selection, only the selected
 * ones. Loop exceptions are recorded in the returned CommandResult. Pipe i runs from manhole i to
 * manhole i+1; pipe interpolation uses this to pick the manhole it validates against, and manhole
 * bottom interpolation uses it to reach pipe ends in Engine projects. Pipe interpolation fills
 * only ends whose status is Undefined.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using FOG.Common;
using FOG.GraphControls.Calculate.Interpolators;
using FOG.Interfaces;
using FOG.Common.Properties;

namespace FOG.GraphControls.Calculate.Commands
{
    /// <summary>
    /// реализация команд на интерполяцию 
    /// </summary>

    internal sealed class InterpolateCommands : ObjectCommands
    {
        /// <summary>
        /// LevelPrecision is left at whatever the base sets; the second constructor overrides it
        /// with the caller's value.
        /// </summary>
        public InterpolateCommands(ILongitudinalProfileDataset constructDataSet, ProjectTypes engineType)
            : base(constructDataSet, engineType)
        {
        }

        public InterpolateCommands(ILongitudinalProfileDataset constructDataSet, ProjectTypes engineType, int levelPrecision)
            : base(constructDataSet, engineType)
        {
            LevelPrecision = levelPrecision;
        }

        /// <summary>
        /// Команда меняет статус отметок верха и дна колодцев
        /// </summary>
        public ICommandResult CommandChangeManholeStatus(fogMeasurementTypes from, fogMeasurementTypes to)
        {
            var result = new CommandResult { CommandName = "CommandChangeManholeStatus" };
            IManholeArray manholeArray = m_dataSet.Manholes;
            bool isAccept = !manholeArray.IsSelected;
            try
            {
                for (int i = 0; i < manholeArray.Count; i++)
                {
                    var manhole = manholeArray[i];
                    if (isAccept || manhole.IsSelected)
                    {
                        // Top and bottom are tested separately, so a manhole whose top alone has
                        // status from changes only its top. With from equal to to, no status
                        // effectively changes.
                        if (GetTopLevelStatusManhole(manhole) == from)
                        {
                            ChangeTopLevelStatusManhole(manhole, to);
                        }
                        if (GetBottomLevelStatusManhole(manhole) == from)
                        {
                            ChangeBottomLevelStatusManhole(manhole, to);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the loop; manholes already processed keep their new statuses.
                result.AddIfNotReported(Resources.ERROR_COMMAND_CHANGE_MANHOLE_STATUS + ": " + ex.Message, true);
            }

            return result;
        }


        /// <summary>
        /// Команда меняет статус отметок начала и конца труб
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public ICommandResult CommandChangePipesStatus(fogMeasurementTypes from, fogMeasurementTypes to)
        {
            var result = new CommandResult { CommandName = "CommandChangePipeStatus" };
            IPipeArray pipes = m_dataSet.Pipes;
            bool isAccept = !pipes.IsSelected;
            try
            {
                for (int i = 0; i < pipes.Count; i++)
                {
                    var pipe = pipes[i];
                    if (isAccept || pipe.IsSelected)
                    {
                        // The start and end are handled separately, like the manhole top and
                        // bottom above.
                        if (GetFromLevelStatusPipe(pipe) == from)
                        {
                            ChangeFromLevelStatusPipe(pipe, to);
                        }
                        if (GetToLevelStatusPipe(pipes[i]) == from)
                        {
                            ChangeToLevelStatusPipe(pipe, to);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Pipes already processed keep their new statuses when an exception ends the loop.
                result.AddIfNotReported(Resources.EXCEPTION_MESSAGE + ": " + ex.Message, true);
            }
            return result;
        }

        /// <summary>
        /// Команда выполняет линейную интерполяцию отметок верха колодцев
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public ICommandResult CommandInterpolateTopManhole()
        {
            var result = new CommandResult { CommandName = "CommandInterpolateTopManhole" };
            // Built before the try block, so a failure while creating the interpolator is thrown
            // to the caller rather than reported in the result.
            LineInterpolator interpolator = GetTopManholeInterpolator();
            IManholeArray manholeArray = m_dataSet.Manholes;
            bool isAccept = !manholeArray.IsSelected;
            try
            {
                for (int i = 0; i < manholeArray.Count; i++)
                {
                    var manhole = manholeArray[i];
                    if (isAccept || manhole.IsSelected)
                    {
                        // Unlike SetManholeTopLevelByGroundLevel, the top is overwritten whatever
                        // its status, Defined included, with the interpolated value at FixUpX.
                        ChangeTopLevelManhole(manhole, interpolator.Get(manhole.FixUpX));
                    }
                }
            }
            catch (Exception ex)
            {
                result.AddIfNotReported(Resources.ERROR_COMMAND_INTERPOLATE_TOP_MANHOLE + ": " + ex.Message, true);
            }

            return result;
        }

        /// <summary>
        /// Изменяет высоту днища колодца для интерполяции 
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public ICommandResult CommandInterpolateBottomManhole()
        {
            var result = new CommandResult { CommandName = "CommandInterpolateBottomManhole" };
            LineInterpolator interpolator = GetBottomManholeInterpolator();
            IManholeArray manholeArray = m_dataSet.Manholes;
            IPipeArray pipeArray = m_dataSet.Pipes;
            bool isAccept = !manholeArray.IsSelected;
            try
            {
                for (int i = 0; i < manholeArray.Count; i++)
                {
                    var manhole = manholeArray[i];
                    if (isAccept || manhole.IsSelected)
                    {
                        // The bottom is overwritten whatever its status. In Engine projects the
                        // same value goes to the end of pipe i-1 and the start of pipe i; the
                        // first manhole has no incoming pipe, and index pipeArray.Count has no
                        // outgoing one.
                        double bottomLevel = interpolator.Get(manhole.FixUpX);
                        ChangeBottomLevelManhole(manhole, bottomLevel);
                        if (m_engineType == ProjectTypes.Engine)
                        {
                            if (i > 0)
                            {
                                ChangeToLevelPipe(pipeArray[i - 1], bottomLevel, true);
                            }

                            if (i < pipeArray.Count)
                            {
                                ChangeFromLevelPipe(pipeArray[i], bottomLevel, true);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.AddIfNotReported(Resources.ERROR_COMMAND_INTERPOLATE_BOTTOM_MANHOLE + ": " + ex.Message, true);
            }
            return result;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public ICommandResult CommandInterpolateTopPipe()
        {
            var result = new CommandResult { CommandName = "CommandInterpolateTopPipe" };
            InterruptedLineInterpolator interpolator = GetTopPipeInterpolator();
            IPipeArray pipeArray = m_dataSet.Pipes;
            IManholeArray manholeArray = m_dataSet.Manholes;
            bool isAccept = !pipeArray.IsSelected;
            try
            {
                // Limits the conflict warning to one entry per run, and once it is added no
                // further validation calls are made.
                bool manholeErrorMessageDisplayed = false;
                for (int i = 0; i < pipeArray.Count; i++)
                {
                    var pipe = pipeArray[i];
                    if (isAccept || pipe.IsSelected)
                    {
                        double level;
                        // Only Undefined starts are filled, from the interpolator at the pipe's
                        // FixUpX; starts with any other status keep their level.
                        if (GetFromLevelStatusPipe(pipe) == fogMeasurementTypes.Undefined)
                        {
                            level = interpolator.Get(pipe.FixUpX);
                            ChangeFromLevelTopPipe(pipe, level);

                            // The new start is checked against manhole i. A failed check adds a
                            // warning with error false, so Success stays true and the written
                            // level is kept.
                            if (!manholeErrorMessageDisplayed && !ValidatePipeLevelAgainstManhole(pipe, level, manholeArray[i]))
                            {
                                result.AddIfNotReported(Resources.MANHOLE_PIPE_LEVELS_DAMAGE_BY_INTERPOLATION, false);
                                manholeErrorMessageDisplayed = true;
                            }
                        }
                        if (GetToLevelStatusPipe(pipe) == fogMeasurementTypes.Undefined)
                        {
                            // The end is filled at FixUpNextX and checked against the next
                            // manhole, i+1.
                            level = interpolator.Get(pipe.FixUpNextX);
                            ChangeToLevelTopPipe(pipe, level);

                            if (!manholeErrorMessageDisplayed && !ValidatePipeLevelAgainstManhole(pipe, level, manholeArray[i + 1]))
                            {
                                result.AddIfNotReported(Resources.MANHOLE_PIPE_LEVELS_DAMAGE_BY_INTERPOLATION, false);
                                manholeErrorMessageDisplayed = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception fails the result; pipe ends already filled keep their interpolated
                // levels.
                result.AddIfNotReported(Resources.ERROR_COMMAND_INTERPOLATE_TOP_PIPE + ": " + ex.Message, true);
            }
            return result;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public ICommandResult CommandInterpolateBottomPipe()
        {
            var result = new CommandResult { CommandName = "CommandInterpolateBottomPipe" };
            // Mirrors CommandInterpolateTopPipe but writes through the bottom-level setters; the
            // Undefined-only rule, the manhole check and the single warning work the same way.
            InterruptedLineInterpolator interpolator = GetBottomPipeInterpolator();
            IPipeArray pipeArray = m_dataSet.Pipes;
            IManholeArray manholeArray = m_dataSet.Manholes;
            bool isAccept = !pipeArray.IsSelected;
            try
            {
                bool manholeErrorMessageDisplayed = false;
                for (int i = 0; i < pipeArray.Count; i++)
                {
                    var pipe = pipeArray[i];
                    if (isAccept || pipe.IsSelected)
                    {
                        double level;
                        if (GetFromLevelStatusPipe(pipe) == fogMeasurementTypes.Undefined)
                        {
                            level = interpolator.Get(pipe.FixUpX);
                            ChangeFromLevelBottomPipe(pipe, level);
                            if (!manholeErrorMessageDisplayed && !ValidatePipeLevelAgainstManhole(pipe, level, manholeArray[i]))
                            {
                                result.AddIfNotReported(Resources.MANHOLE_PIPE_LEVELS_DAMAGE_BY_INTERPOLATION, false);
                                manholeErrorMessageDisplayed = true;
                            }
                        }
                        if (GetToLevelStatusPipe(pipe) == fogMeasurementTypes.Undefined)
                        {
                            level = interpolator.Get(pipe.FixUpNextX);
                            ChangeToLevelBottomPipe(pipe, level);
                            if (!manholeErrorMessageDisplayed && !ValidatePipeLevelAgainstManhole(pipe, level, manholeArray[i + 1]))
                            {
                                result.AddIfNotReported(Resources.MANHOLE_PIPE_LEVELS_DAMAGE_BY_INTERPOLATION, false);
                                manholeErrorMessageDisplayed = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Pipe ends filled before the exception keep their levels while the result is
                // marked failed.
                result.AddIfNotReported(Resources.ERROR_COMMAND_INTERPOLATE_BOTTOM_PIPE + ": " + ex.Message, true);
            }
            return result;
        }
    }
}
