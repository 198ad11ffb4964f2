/*
 * Backs up the folder that contains the workspace, not the workspace alone: for
 * C:\Projects\A\data.gdb, the inherited DoBackup receives C:\Projects\A.
 */
using System.IO;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Backup;

namespace ProjectUpdater
{
    class FogExternalProjectBackupStrategy : CalveNiaBackupStrategy
    {
        public void Backup(string workspacePath, FOG.Interfaces.IFogProgressBar progressBar)
        {
            string workspace = Path.GetDirectoryName(workspacePath);
            DoBackup(workspace, progressBar);
        }
    }
}
