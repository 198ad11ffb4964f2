/*
 * Gives the project folder a distance projection file by copying the map projection file when the
 * distance file is absent. Both files sit in the folder that contains the workspace. An existing
 * distance file is left untouched, and a missing map file only logs a warning, so neither case
 * stops the update.
 */
using System;
using System.IO;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Project.ProjectManagement.Update.Abstract;

namespace FOG.Project.ProjectManagement.Update.Subtasks
{
    public class UseMapProjectionAsDistanceProjectionTask : ProjectUpdateSubTask
    {
        private const string DISTANCE_PRJ_FILE_NAME = "distance.prj";
        private const string MAP_PRJ_FILE_NAME = "map.prj";

        public UseMapProjectionAsDistanceProjectionTask()
        {
            // The task is included in updates by default.
            IsIncluded = true;
        }

        protected override void DoPerform(ICalveNiaWorkspaceName workspaceName)
        {
            // GetDirectoryName returns null for a root path, which is why the null check below is
            // needed.
            string projectFolderPath = Path.GetDirectoryName(workspaceName.Workspace.PathName);
            if (projectFolderPath == null)
            {
                throw new Exception("Can't get parent directory path for workspace");
            }

            string mapPrjPath = Path.Combine(projectFolderPath, MAP_PRJ_FILE_NAME);
            string distancePrjPath = Path.Combine(projectFolderPath, DISTANCE_PRJ_FILE_NAME);

            // This check comes first, so a project that already has a distance projection is never
            // overwritten, even when map.prj differs.
            if (FileSystemContext.Default.FileExists(distancePrjPath))
            {
                return;
            }
            if (!FileSystemContext.Default.FileExists(mapPrjPath))
            {
                Log.AddEntry(TaskName, FOG.Common.Properties.Resources.PROJECT_IS_MISSING_MAP_PROJECTION, EventType.Warning);
                return;
            }

            // The distance projection becomes a byte copy of the map projection.
            FileSystemContext.Default.CopyFile(mapPrjPath, distancePrjPath);
        }

        public override string TaskName
        {
            get { return FOG.Common.Properties.Resources.USE_MAP_PROJECTION_AS_DISTANCE_TASK_NAME; }
        }
    }
}
