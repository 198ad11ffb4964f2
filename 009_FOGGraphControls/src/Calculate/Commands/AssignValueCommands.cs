/*
 * Fills manhole top and bottom levels and pipe end levels from one another, or from the
 * interpolator returned by GetGroundLevelInterpolator, working on the dataset's manhole and pipe
 * arrays held by the ObjectCommands base. Manholes and pipes share an index: pipe i-1 ends at
 * manhole i and pipe i starts there. Because of this, a manhole bottom change in Engine projects
 * is pushed onto those two pipe ends. Each command walks every element or, when the array reports
 * a selection, only the selected ones. Exceptions raised inside the loop are recorded in the
 * returned CommandResult, and changes made before the exception stay in place.
 */
using System;
using FOG.Common;
using FOG.GraphControls.Calculate.Interpolators;
using FOG.Interfaces;
using FOG.Common.Properties;

namespace FOG.GraphControls.Calculate.Commands
{
    internal sealed class AssignValueCommands : ObjectCommands
    {
        /// <summary>
        /// Unlike InterpolateCommands, which also has a constructor without a precision, this one
        /// requires levelPrecision and also fixes the inherited change mode to Replace.
        /// </summary>
        public AssignValueCommands(ILongitudinalProfileDataset constructDataSet, ProjectTypes engineType, int levelPrecision)
            : base(constructDataSet, engineType)
        {
            m_typeMode = ChangesMode.Replace;
            LevelPrecision = levelPrecision;
        }

        /// <summary>
        /// Присвоение высоты люка в значении высотной отметки местности
        /// </summary>
        /// <returns>Параметры успешности выполнения</returns>
        public ICommandResult SetManholeTopLevelByGroundLevel()
        {
            var result = new CommandResult { CommandName = "SetManholeTopLevelByGroundLevel" };

            // The interpolator is built before the try block, so a failure while building it
            // reaches the caller as an exception rather than as a failed result.
            LineInterpolator interpolator = GetGroundLevelInterpolator();

            IManholeArray manholeArray = m_dataSet.Manholes;
            // When the manhole array reports no selection, isAccept makes every manhole eligible;
            // otherwise only manholes whose own IsSelected is true are touched.
            bool isAccept = !manholeArray.IsSelected;
            try
            {
                for (int i = 0; i < manholeArray.Count; i++)
                {
                    if (isAccept || manholeArray[i].IsSelected)
                    {
                        // Tops whose status is Defined are kept; any other status is replaced by
                        // the interpolated value at the manhole's FixUpX.
                        if (GetTopLevelStatusManhole(manholeArray[i]) != fogMeasurementTypes.Defined)
                            ChangeTopLevelManhole(manholeArray[i],
                                                  interpolator.Get(manholeArray[i].FixUpX));
                    }
                }
            }
            catch (Exception ex)
            {
                // The first exception ends the loop, marks the result failed and leaves the
                // manholes already updated with their new tops.
                result.AddIfNotReported(Resources.ERROR_COMMAND_BOTTOM_MANHOLE_TO_GROUND_LEVEL + ": " + ex.Message, true);
            }

            return result;
        }

        /// <summary>
        /// Присвоение отметки дна колодца по высотной отметке местности за вычетом глубины
        /// </summary>
        /// <returns>Параметры успешности выполнения</returns>
        public ICommandResult SetManholeBottomLevelByGroundLevel(double height)
        {
            var result = new CommandResult
                             {
                                 CommandName = "SetManholeBottomLevelByGroundLevel"
                             };
            // Built outside the try block for the same reason as in
            // SetManholeTopLevelByGroundLevel.
            LineInterpolator interpolator = GetGroundLevelInterpolator();

            IManholeArray manholeArray = m_dataSet.Manholes;
            bool isAccept = !manholeArray.IsSelected;
            try
            {
                for (int i = 0; i < manholeArray.Count; i++)
                {
                    if (isAccept || manholeArray[i].IsSelected)
                    {
                        // Only bottoms not marked Defined are replaced.
                        if (GetBottomLevelStatusManhole(manholeArray[i]) != fogMeasurementTypes.Defined)
                        {
                            // The bottom is the interpolated level at FixUpX minus the given
                            // depth: 120.50 with height 2.00 gives 118.50.
                            double bottomLevel = interpolator.Get(manholeArray[i].FixUpX) - height;
                            ChangeBottomLevelManhole(manholeArray[i], bottomLevel);

                            // In Engine projects the new bottom is also written to the end of pipe
                            // i-1 and the start of pipe i.
                            if (m_engineType == ProjectTypes.Engine)
                            {
                                IPipeArray pipes = m_dataSet.Pipes;

                                // The first manhole has no incoming pipe.
                                if (i > 0)
                                {
                                    ChangeToLevelPipe(pipes[i - 1], bottomLevel, true);
                                }

                                // With one pipe fewer than manholes, the last manhole has i equal
                                // to pipes.Count and no outgoing pipe is touched.
                                if (i < pipes.Count)
                                {
                                    ChangeFromLevelPipe(pipes[i], bottomLevel, true);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.AddIfNotReported(Resources.ERROR_COMMAND_BOTTOM_MANHOLE_TO_GROUND_LEVEL + ": " + ex.Message, true);
            }

            return result;

        }

        /// <summary>
        /// Команда "высота люка составляет H метров относительно его дна"
        /// </summary>
        public ICommandResult SetManholeTopLevelByBottom(double height)
        {
            var result = new CommandResult { CommandName = "SetManholeTopLevelByBottom" };
            IManholeArray manholes = m_dataSet.Manholes;
            bool isAccept = !manholes.IsSelected;
            try
            {
                IManholeObject manhole = null;
                // The first pass only checks: one eligible manhole with an Undefined bottom fails
                // the result, so the second pass is skipped and no top changes at all.
                for (int i = 0; i < manholes.Count; i++)
                {
                    manhole = manholes[i];
                    if (isAccept || manholes[i].IsSelected)
                    {
                        if (GetBottomLevelStatusManhole(manhole) == fogMeasurementTypes.Undefined)
                        {
                            result.AddIfNotReported(Resources.SOME_BOTTOM_LEVELS_ARE_NULL, true);
                            // One missing bottom is enough; the remaining manholes are not
                            // checked.
                            break;
                        }


                    }
                }
                if (result.Success)
                {
                    for (int i = 0; i < manholes.Count; i++)
                    {
                        manhole = manholes[i];
                        // Top = bottom + height for each eligible manhole, whatever the top's
                        // current status, Defined included: bottom 115.20 with height 2.50 gives
                        // 117.70.
                        if (isAccept || manhole.IsSelected)
                            ChangeTopLevelManhole(manhole, GetBottomLevelManhole(manhole) + height);
                    }
                }

            }
            catch (Exception ex)
            {
                result.AddIfNotReported(Resources.ERROR_COMMAND_HIGHT_MANHOLE_BY_BOTTOM + ex.Message, true);
            }

            return result;
        }

        /// <summary>
        /// Команда "дно люка составляет H метров относительно его верха"
        /// </summary>
        public ICommandResult SetManholeBottomLevelByTop(double height)
        {
            var result = new CommandResult { CommandName = "SetManholeBottomLevelByTop" };
            IManholeArray manholes = m_dataSet.Manholes;
            bool isAccept = !manholes.IsSelected;
            try
            {
                IManholeObject manhole = null;
                // The validation pass stops at the first eligible manhole whose top is exactly 0.0
                // or lies below height, adds the matching message and fails the result before
                // anything is changed.
                for (int i = 0; i < manholes.Count; i++)
                {
                    manhole = manholes[i];
                    if (isAccept || manholes[i].IsSelected)
                    {


                        if (GetTopLevelManhole(manhole) == 0.0)
                        {
                            result.AddIfNotReported(Resources.SOME_MANHOLE_TOP_LEVELS_ARE_ZERO, true);
                            break;
                        }
                        // A top of 1.80 with height 2.00 would give a bottom of -0.20 and is
                        // rejected here.
                        if (GetTopLevelManhole(manhole) < height)
                        {
                            result.AddIfNotReported(Resources.SOME_MANHOLE_TOP_LEVELS_ARE_LESS_THAN_HEIGHT, true);
                            break;
                        }
                    }
                }
                // Success is still true only if the validation pass found no fault, so a single
                // bad manhole blocks changes to all of them.
                if (result.Success)
                {
                    for (int i = 0; i < manholes.Count; i++)
                    {
                        if (isAccept || manholes[i].IsSelected)
                        {
                            // Only bottoms not marked Defined are replaced, so a Defined manhole
                            // passes validation but keeps its bottom.
                            if (GetBottomLevelStatusManhole(manholes[i]) != fogMeasurementTypes.Defined)
                            {
                                // Top 117.70 with height 2.50 gives bottom 115.20. In Engine
                                // projects that value goes to the adjacent pipe ends, as in
                                // SetManholeBottomLevelByGroundLevel.
                                double bottomLevel = GetTopLevelManhole(manholes[i]) - height;
                                ChangeBottomLevelManhole(manholes[i], bottomLevel);

                                if (m_engineType == ProjectTypes.Engine)
                                {
                                    IPipeArray pipes = m_dataSet.Pipes;
                                    GetMaxDiameterAtManhole(pipes, i);

                                    if (i > 0)
                                    {
                                        ChangeToLevelPipe(pipes[i - 1], bottomLevel, true);
                                    }

                                    if (i < pipes.Count)
                                    {
                                        ChangeFromLevelPipe(pipes[i], bottomLevel, true);
                                    }
                                }

                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                result.AddIfNotReported(Resources.ERROR_COMMAND_HIGHT_MANHOLE_BY_TOP + ": " + ex.Message, true);
            }

            return result;
        }

        /// <summary>
        /// Sets each eligible manhole's non-Defined bottom to the lower of the two pipe levels
        /// meeting there, ignoring pipe ends whose status is Undefined.
        /// </summary>
        public ICommandResult SetManholeBottomLevelToPipeLevel()
        {
            var result = new CommandResult
            {
                CommandName = "SetManholeBottomLevelToPipeLevel"
            };

            IManholeArray manholeArray = m_dataSet.Manholes;
            IPipeArray pipeArray = m_dataSet.Pipes;

            bool isAccept = !manholeArray.IsSelected;

            try
            {
                for (int i = 0; i < manholeArray.Count; i++)
                {
                    IManholeObject manhole = manholeArray[i];

                    if (isAccept || manhole.IsSelected)
                    {
                        if (GetBottomLevelStatusManhole(manhole) != fogMeasurementTypes.Defined)
                        {
                            // double.MaxValue marks a side with no pipe or with an Undefined end,
                            // so Math.Min picks whichever real level exists.
                            double incomingPipeLevel = double.MaxValue;
                            double outgoingPipeLevel = double.MaxValue;

                            if (i > 0 && GetToLevelStatusPipe(pipeArray[i - 1]) != fogMeasurementTypes.Undefined)
                                incomingPipeLevel = GetToLevelPipe(pipeArray[i - 1]);

                            if (i < pipeArray.Count && GetFromLevelStatusPipe(pipeArray[i]) != fogMeasurementTypes.Undefined)
                                outgoingPipeLevel = GetFromLevelPipe(pipeArray[i]);

                            // Incoming end 101.30 and outgoing start 101.25 give 101.25; with only
                            // an outgoing start of 101.25 the result is also 101.25.
                            double lowestPipeLevel = Math.Min(incomingPipeLevel, outgoingPipeLevel);
                            // If both sides still hold the marker, there is no usable pipe level
                            // and the bottom is left unchanged.
                            if (lowestPipeLevel != double.MaxValue)
                            {
                                ChangeBottomLevelManhole(manhole, lowestPipeLevel);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.AddIfNotReported(Resources.ERROR_COMMAND_BOTTOM_MANHOLE_TO_PIPES + ": " + ex.Message, true);
            }

            return result;
        }

        /// <summary>
        /// Copies manhole bottoms onto pipe ends: pipe i starts at manhole i and ends at manhole
        /// i+1. Unlike the manhole commands, eligibility here follows the pipe array's selection.
        /// </summary>
        public ICommandResult SetPipeLevelsToBottomManholeLevel()
        {
            var result = new CommandResult
            {
                CommandName = "SetPipeLevelsToBottomManholeLevel"
            };

            IManholeArray manholeArray = m_dataSet.Manholes;
            IPipeArray pipeArray = m_dataSet.Pipes;

            bool isAccept = !pipeArray.IsSelected;

            try
            {
                for (int i = 0; i < pipeArray.Count; i++)
                {
                    if (isAccept || pipeArray[i].IsSelected)
                    {
                        // A manhole bottom with any status other than Undefined is copied to the
                        // pipe start. Otherwise a pipe start that is not Defined is reset to
                        // Undefined, and a Defined one is kept.
                        if (GetBottomLevelStatusManhole(manholeArray[i]) != fogMeasurementTypes.Undefined)
                            ChangeFromLevelPipe(pipeArray[i], GetBottomLevelManhole(manholeArray[i]), false);
                        else
                            if(GetFromLevelStatusPipe(pipeArray[i]) != fogMeasurementTypes.Defined)
                                ChangeFromLevelStatusPipe(pipeArray[i], fogMeasurementTypes.Undefined);

                        // The same rule applies to the pipe end, using the next manhole, i+1.
                        if (GetBottomLevelStatusManhole(manholeArray[i + 1]) != fogMeasurementTypes.Undefined)
                            ChangeToLevelPipe(pipeArray[i], GetBottomLevelManhole(manholeArray[i + 1]), false);
                        else
                            if (GetToLevelStatusPipe(pipeArray[i]) != fogMeasurementTypes.Defined)
                                ChangeToLevelStatusPipe(pipeArray[i], fogMeasurementTypes.Undefined);
                    }
                }
            }
            catch (Exception ex)
            {
                result.AddIfNotReported(Resources.ERROR_COMMAND_PIPES_TO_BOTTOM_MANHOLE + ": " + ex.Message, true);
            }

            return result;
        }

        /// <summary>
        /// Returns the larger Height of the pipes meeting at a manhole. The first manhole has only
        /// pipe 0, and index pipes.Count has only the last pipe. Otherwise pipes manholeIndex-1 and
        /// manholeIndex are compared, so heights 0.30 and 0.50 give 0.50.
        /// </summary>
        private double GetMaxDiameterAtManhole(IPipeArray pipes, int manholeIndex)
        {
            if (manholeIndex == 0)
                return pipes[manholeIndex].Height;
            if (manholeIndex == pipes.Count)
                return pipes[manholeIndex - 1].Height;
            return Math.Max(pipes[manholeIndex].Height, pipes[manholeIndex - 1].Height);
        }
    }
}
