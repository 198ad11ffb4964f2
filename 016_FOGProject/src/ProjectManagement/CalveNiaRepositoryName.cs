/*
 * Plain holder of a target project directory and two directory names; it has no behavior.
 */
using System.IO;

namespace FOG.Project.ProjectManagement
{
    internal class CalveNiaRepositoryName
    {
        public DirectoryInfo NewProjectDir { get; set; }

        public string CityDirName { get; set; }

        public string ModelCatalogueDirName { get; set; }
    }
}
