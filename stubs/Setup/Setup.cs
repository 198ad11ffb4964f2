// Plain stand-in for the program's setup: on this machine it does what the setup program does on Windows that the
// program's start depends on, for the installation folder it runs in (the build runs it in bin/):
// 1. it writes the value the program reads its installation folder from,
//    HKEY_LOCAL_MACHINE\Software\evdania GmbH\FOG\<release>, "Install path" (Mono keeps its registry as files, in the
//    folder MONO_REGISTRY_PATH names, else /etc/mono/registry);
// 2. it creates the program's common data folder, <CommonApplicationData>/evdania/FOG/<release>;
// 3. it installs the project types' templates there (Templates/<type>/WGS/Model): the EPANET one the build copied to
//    bin/Templates, and the HystemExtran 7 one built anew from its structure description.
// <release> is "major.minor" of the application assembly's version, as the program names its release.
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace Setup
{
    internal static class Program
    {
        private static void Main()
        {
            string installFolder = AppDomain.CurrentDomain.BaseDirectory;
            Version version = AssemblyName.GetAssemblyName(Path.Combine(installFolder, "Fog.Evdania.Application.dll")).Version;
            string release = version.Major + "." + version.Minor;
            string key = @"HKEY_LOCAL_MACHINE\Software\evdania GmbH\FOG\" + release;
            Registry.SetValue(key, "Install path", installFolder);
            string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "evdania", "FOG", release);
            Directory.CreateDirectory(dataFolder);
            string templates = Path.Combine(dataFolder, "Templates");
            string shipped = Path.Combine(installFolder, "Templates");
            foreach (string file in Directory.Exists(shipped) ? Directory.GetFiles(shipped, "*", SearchOption.AllDirectories) : new string[0])
            {
                string target = Path.Combine(templates, file.Substring(shipped.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
            if (Directory.Exists(Path.Combine(templates, "HystemExtran7")))
            {
                Directory.Delete(Path.Combine(templates, "HystemExtran7"), true);
            }
            FOG.Project.HystemExtran7.Structure.HystemExtran7TemplateBuilder.Build(templates,
                new FOG.Project.ProjectManagement.FogInvariantRepositoryDescription(), FOG.Common.GeometryUtils.CreateSpatialReference(4314));
            Console.WriteLine("setup: " + key + " \"Install path\" = " + installFolder + "; data folder " + dataFolder);
        }
    }
}
