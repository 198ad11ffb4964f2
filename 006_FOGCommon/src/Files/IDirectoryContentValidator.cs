using System;
using FOG.Interfaces;

namespace FOG.Common.Files
{
    /// <summary>
    /// Checks that every file and folder under SourceDirectory that passes the filters also stands
    /// in TargetDirectory; throws on the first one missing.
    /// </summary>
    public interface IDirectoryContentValidator
    {
        Predicate<String> FileFilter { get; set; }

        Predicate<String> RelativeDirectoryFilter { get; set; }

        String TargetDirectory { get; set; }

        String SourceDirectory { get; set; }

        IFogProgressBar ProgressBar { get; set; }

        void ValidateDirectories();
    }
}
