/*
 * Holds two result import settings; the existing result GUID defaults to an empty string, not
 * null.
 */
using FOG.Interfaces;
using System;

namespace FOG.Project.Results {
  public class ResultImportOptions : IResultImportOptions {
    public bool LoadResultsImmediately {
      get;
      set;
    }
    public string ExistingResultGuidToUse {
      get;
      set;
    }

    public ResultImportOptions() {
      ExistingResultGuidToUse = String.Empty;
    }
  }
}
