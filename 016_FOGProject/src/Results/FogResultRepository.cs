/*
 * Base for result repositories that keeps the computation root folder taken from the project
 * metadata and turns simulation names into usable folder names.
 */
using System;
using System.IO;
using FOG.Interfaces;

namespace FOG.Project.Results {
  public abstract class FogResultRepository : IFogResultRepository {
    public ICalveNia Project {
      get;
      set;
    }
    public string RootDirectory {
      get;
      protected set;
    }
    public virtual void UpdateComputationRootLocation() {
      // A null path becomes empty, so ComputationFolderUnspecified and ComputationFolderInvalid
      // then both report true.
      RootDirectory = Project.Metadata.ComputationPath ?? string.Empty;
    }
    public bool ComputationFolderUnspecified {
      get {
        return string.IsNullOrEmpty(RootDirectory);
      }
    }
    public bool ComputationFolderInvalid {
      get {
        return !Directory.Exists(RootDirectory);
      }
    }
    protected string GetValidSimulationDirectoryName(string simulationName) {
      if (string.IsNullOrEmpty(simulationName)) {
        return Guid.NewGuid().ToString();
      }
      var result = simulationName;
      // Each character that is invalid in a file name becomes '_', so "a/b" yields "a_b"; an empty
      // name gets a new GUID instead.
      foreach (var invalid in Path.GetInvalidFileNameChars()) {
        result = result.Replace(invalid, '_');
      }
      return result;
    }
  }
}
