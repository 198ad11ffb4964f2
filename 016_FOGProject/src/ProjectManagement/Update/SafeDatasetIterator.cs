/*
 * Lazily enumerates the datasets of one type in a workspace and opens each one by name. A name
 * whose open throws SEHException is skipped and recorded in FailedDatasetNames. Initalize must be
 * called before enumerating. The workspace's name enumerator is released when a foreach loop
 * finishes, breaks, or throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FOG.Common;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;

namespace FOG.Project.ProjectManagement.Update {
public class SafeDatasetIterator : IEnumerable<IDataset>, IDisposable
{
  /// <summary>
  /// The counter restarts on each call to GetNextDataset. Ten consecutive failed names before a
  /// successful open are skipped; the eleventh failure rethrows.
  /// </summary>
  private const int MAX_EXCEPTION_HANDLING_ATTEMPT = 10;

  public SafeDatasetIterator()
  {
    FailedDatasetNames = new List<string>();
  }

  public IWorkspace Workspace { get; private set; }

  public esriDatasetType DatasetType { get; private set; }

  ~SafeDatasetIterator()
  {
    Dispose(false);
  }

  public void Initalize(IWorkspace workspace, esriDatasetType datasetType)
  {
    Workspace = workspace;
    DatasetType = datasetType;
  }

  public IList<string> FailedDatasetNames { get; private set; }

  #region IEnumerable<IDataset> Members

  public IEnumerator<IDataset> GetEnumerator()
  {
    return GetEnumeratorViaDatasetNames();
  }

  /// <summary>
  /// Because this is an iterator, the finally block runs when the consumer disposes the enumerator,
  /// which foreach does on any exit.
  /// </summary>
  private IEnumerator<IDataset> GetEnumeratorViaDatasetNames()
  {
    IEnumDatasetName enumDatasetName = Workspace.get_DatasetNames(DatasetType);
    try {
      enumDatasetName.Reset();
      IDataset dataset;
      while ((dataset = GetNextDataset(enumDatasetName)) != null) {
        yield return dataset;
      }
    }
    finally {
      CommonUtils.ReleaseComObject(enumDatasetName);
    }
  }

  private IDataset GetNextDataset(IEnumDatasetName enumDatasetName)
  {
    int i = 0;
    IDatasetName name;
    IDataset dataset;
    while (true) {
      name = null;
      try {
        name = enumDatasetName.Next();
        if (name == null) {
          dataset = null;
          break;
        }

        dataset = (IDataset) ((IName) name).Open();

      }
      catch (System.Runtime.InteropServices.SEHException) {
        // Worked trace: i is 0 on the first failure, so the check fails and i becomes 1. On the
        // eleventh failure i is 10, so the exception is rethrown.
        if (i++ >= MAX_EXCEPTION_HANDLING_ATTEMPT) {
          throw;
        }
        // name is null when Next itself threw, so nothing is recorded for that failure.
        if (name != null) {
          FailedDatasetNames.Add(name.Name);
        }
        continue;
      }

      break;
    }

    return dataset;
  }

  #endregion

  IEnumerator IEnumerable.GetEnumerator()
  {
    return GetEnumerator();
  }

  public void Dispose()
  {
    Dispose(true);
  }

  private void Dispose(bool disposing)
  {
    if (disposing) {
      GC.SuppressFinalize(this);
    }

    // Only the reference is dropped here; the workspace is not released by this class.
    Workspace = null;
  }
}
}
