using System;

namespace FOG.Interfaces
{
    public interface IResultImportOptions
    {
        /// <summary>
        /// When true, results are loaded right after the import.
        /// </summary>
        Boolean LoadResultsImmediately { get; }
        String ExistingResultGuidToUse { set; get; } // set to null or space if not option should be used at the result loading.
    }
}
