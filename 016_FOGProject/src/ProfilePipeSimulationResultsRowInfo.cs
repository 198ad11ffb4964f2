/*
 * Builds a profile table row of pipe simulation results, one item per pipe in the dataset's pipe
 * order. The base class looks up the result element by row name and calls ConstructTableRow, which
 * picks a loader by the element's type. Multivalue curves put a list of values for each pipe into
 * one cell, while single curves put in one value or a from/to pair. Pipes in reverse orientation
 * get their multi-part values reversed.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project
{
    /// <summary>
    /// Provider class - provides information how to create and initialize the IProfileTableRow interface object - row with values from table results
    /// </summary>
    public class ProfilePipeSimulationResultsRowInfo : ProfileSimulationResultsRowInfo
    {

        #region Constants

        /// <summary>
        /// Separator of multivalye results
        /// </summary>
        private const string STANDARD_PIPE_RESULT_SEPARATOR = " / ";

        #endregion

        #region Constructors

        /// <summary>
        /// Construction
        /// </summary>
        /// <param name="name">Name - identificator of row, also new created row has Caption</param>
        public ProfilePipeSimulationResultsRowInfo(string name)
            : base(name)
        {
            // Links the rows to pipes, matching the per-pipe items built below.
            Target = RowLinkTarget.Pipe;
        }

        #endregion

        #region ProfileSimulationResultsRowInfo methods

        /// <summary>
        /// Construct table row
        /// </summary>
        /// <param name="dataset">Longitudinal profile dataset</param>
        /// <param name="resultElement">Result element</param>
        /// <returns>Constructed profile table row</returns>
        protected override IProfileTableRow ConstructTableRow(ILongitudinalProfileDataset dataset, IFOGBaseResultElement resultElement)
        {
            // The empty row is created before the type check; for an unsupported element type it
            // is dropped and null is returned. The multivalue check runs first, so an element
            // implementing both interfaces is loaded as multivalue.
            IProfileTableRow row = ConstructTableRowWithoutContent(dataset);

            // check result element type
            if (resultElement is IFOGPipeMultivalueCurveResultElement)
                LoadMultivaluePipeSimulationResultCurveData(dataset, resultElement, row);
            else if (resultElement is IFOGPipeCurveResultElement)
                LoadPipeSimulationResultCurveData(dataset, resultElement, row);
            else
                row = null;

            return row;
        }

        /// <summary>
        /// Load pipe simulation result curve data
        /// </summary>
        private void LoadPipeSimulationResultCurveData(ILongitudinalProfileDataset dataset, IFOGBaseResultElement resultElement, IProfileTableRow profileTableRow)
        {
            IPipeArray pipes = dataset.Pipes;
            IFOGPipeCurveResultElement pipeResultElement = (IFOGPipeCurveResultElement)resultElement;
            for (int i = 0; i < pipes.Count; i++)
            {
                IPipeObject pipeObject = pipes[i];
                // Each branch below adds exactly one item, so the row stays aligned with
                // dataset.Pipes. A pipe with no result gets TABLE_NO_VALUE.
                IFOGBaseResultValue value = pipeResultElement[pipeObject.ID];
                if (value != null)
                {
                    IFOGBaseResultContent content = value.Content;
                    if (content is IFOGDoubleResultContent)
                        profileTableRow.Add(((IFOGDoubleResultContent)content).Value);
                    else if (content is IFOGDouble2ResultContent)
                    {
                        IFOGDouble2ResultContent content2 = (IFOGDouble2ResultContent)content;
                        ITableRowItem rowItem = profileTableRow.CreateCell();
                        rowItem.Separator = STANDARD_PIPE_RESULT_SEPARATOR;
                        // A two-value result is shown as From / To, and for a reverse-oriented
                        // pipe the order flips. With From 1.2 and To 0.8 on a reversed pipe, the
                        // cell reads 0.8 / 1.2.
                        if (pipeObject.IsReverseOrientation)
                        {
                            rowItem.Add(content2.ToValue); 
                            rowItem.Add(content2.FromValue); 
                        }
                        else
                        { 
                            rowItem.Add(content2.FromValue);
                            rowItem.Add(content2.ToValue);
                        }
                        profileTableRow.Add(rowItem);
                    }
                    else if (content is IFOGStringResultContent)
                        profileTableRow.Add(((IFOGStringResultContent)content).Value);
                    else
                        profileTableRow.Add(TABLE_NO_VALUE);
                }
                else
                    profileTableRow.Add(TABLE_NO_VALUE);
            }
        }

        /// <summary>
        /// Load multivalue pipe simulation result curve data
        /// </summary>
        private void LoadMultivaluePipeSimulationResultCurveData(ILongitudinalProfileDataset dataset, IFOGBaseResultElement resultElement, IProfileTableRow profileTableRow)
        {
            IPipeArray pipes = dataset.Pipes;
            IFOGPipeMultivalueCurveResultElement multivalueCurveResultElement = (IFOGPipeMultivalueCurveResultElement)resultElement;
            for (int i = 0; i < pipes.Count; i++)
            {
                IPipeObject pipeObject = pipes[i];
                // The double keys of the pairs are not read; only the list order sets the order of
                // the values in the cell.
                IList<KeyValuePair<double, IFOGBaseResultValue>> resultList = multivalueCurveResultElement[pipeObject.ID];
                // A null or empty list yields a single TABLE_NO_VALUE item rather than an empty
                // cell.
                if (resultList != null && resultList.Count > 0)
                {
                    ITableRowItem rowItem = profileTableRow.CreateCell();
                    rowItem.Separator = STANDARD_PIPE_RESULT_SEPARATOR;
                    for (int j = 0; j < resultList.Count; j++)
                    {
                        // Reversed pipes read the list backwards: with 3 entries, j = 0, 1, 2 maps
                        // to index 2, 1, 0. A null value or unsupported content inside the list
                        // becomes TABLE_NO_VALUE within the cell.
                        int index = j;
                        if (pipeObject.IsReverseOrientation)
                            index = resultList.Count - 1 - j;
                        IFOGBaseResultValue resultValue = resultList[index].Value;
                        if (resultValue != null)
                        {
                            IFOGBaseResultContent content = resultValue.Content;
                            if (content is IFOGDoubleResultContent)
                                rowItem.Add(((IFOGDoubleResultContent)content).Value); 
                            else if (content is IFOGStringResultContent)
                                rowItem.Add(((IFOGStringResultContent)content).Value);
                            else
                                rowItem.Add(TABLE_NO_VALUE);
                        }
                        else
                            rowItem.Add(TABLE_NO_VALUE);
                    }
                    profileTableRow.Add(rowItem);
                }
                else
                    profileTableRow.Add(TABLE_NO_VALUE);
            }
        }

        #endregion
    }
}
