using System;
using FOG.Interfaces;

namespace FOG.Common.Files
{
    /// <summary>
    /// Deletes the files and folders under TargetDirectory that pass the filters.
    /// </summary>
    public interface IDirectoryContentDeleter
    {
        /// <summary>Gets the absolute path of a file; true deletes it.</summary>
        Predicate<String> FileFilter { get; set; }

        /// <summary>Gets the path of a folder relative to the target; true lets it take part.</summary>
        Predicate<String> RelativeDirectoryFilter { get; set; }

        String TargetDirectory { get; set; }

        /// <summary>When false, subfolders are left untouched.</summary>
        Boolean IsRecursive { get; set; }

        IFogProgressBar ProgressBar { get; set; }

        void Delete();
    }
}
