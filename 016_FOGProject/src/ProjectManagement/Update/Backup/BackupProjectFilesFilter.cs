/*
 * Backup filter that passes every file except those with the lock extension.
 */
using System;

namespace FOG.Project.ProjectManagement.Update.Backup
{
    public class BackupProjectFilesFilter : CalveNiaFileFilter
    {
        public override Predicate<string> GetFilePathFilter()
        {
            // GetExtension includes the leading dot, and != is an ordinal, case-sensitive
            // comparison.
            return filePath => System.IO.Path.GetExtension(filePath) != LOCK_EXTENSION;
        }
    }
}
