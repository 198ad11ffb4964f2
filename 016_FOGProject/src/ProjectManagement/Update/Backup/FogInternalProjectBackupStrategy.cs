/*
 * Exposes the backup publicly and keeps the path of the resulting archive in BackupFilePath, which
 * XML serialization skips.
 */
using System.Xml.Serialization;
using FOG.Interfaces;

namespace FOG.Project.ProjectManagement.Update.Backup
{
    public class FogInternalProjectBackupStrategy : CalveNiaBackupStrategy
    {
        [XmlIgnore]
        public string BackupFilePath
        {
            get;
            private set;
        }
        
        public void Backup(string projectPath, IFogProgressBar progressBar)
        {
            // BackupFilePath changes only after DoBackup returns.
            BackupFilePath = DoBackup(projectPath, progressBar);
        }
    }
}
