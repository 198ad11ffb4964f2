/*
 * Reports this plugin's content directory to the host. Its method type is the plugin-content kind,
 * and the subdirectory list holds only the last path segment of the 2D workspace path.
 */
using System.Collections.Generic;
using System.IO;
using FOG.Interfaces;

namespace CalveNia.HE7Flooding2D.Project
{
    class PluginContentProvider : IPluginContentProvider
    {
        public PluginMethodType MethodType
        {
            get { return PluginMethodType.PXXXFLOOD_PLUGIN_CONTENT; }
        }

        public List<string> GetPluginSubdirectoryNames()
        {
            List<string> directories = new List<string>();
            DirectoryInfo info = new DirectoryInfo(Fog2DStructureContext.Instance.Workspace2D);
            directories.Add(info.Name);
            return directories;
        }
    }
}
