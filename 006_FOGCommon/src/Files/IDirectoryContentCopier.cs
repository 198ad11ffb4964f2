using System;
using FOG.Interfaces;

namespace FOG.Common.Files
{
    /// <summary>
    /// Copies the files and folders under SourceDirectory that pass the filters into TargetDirectory.
    /// </summary>
    public interface IDirectoryContentCopier
    {
        /// <summary>Gets the absolute path of a file; true keeps it.</summary>
        Predicate<String> FileFilter { get; set; }

        /// <summary>Gets the path of a folder relative to the source; true keeps it.</summary>
        Predicate<String> RelativeDirectoryFilter { get; set; }

        String TargetDirectory { get; set; }

        String SourceDirectory { get; set; }

        IFogProgressBar ProgressBar { get; set; }

        void Copy();
    }
}
