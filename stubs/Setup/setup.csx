// Plain stand-in for the program's setup: on this machine it does the two things the setup program does on
// Windows that the program's start depends on, for the installation folder it runs in (the build runs it in bin/).
// 1. It writes the value the program reads its installation folder from,
//    HKEY_LOCAL_MACHINE\Software\evdania GmbH\FOG\<release>, "Install path" (Mono keeps its registry as files,
//    under /etc/mono/registry unless MONO_REGISTRY_PATH names another folder);
// 2. it creates the program's common data folder, <CommonApplicationData>/evdania/FOG/<release>.
// <release> is "major.minor" of the application assembly's version, as the program names its release.
// Run by Mono's C# shell: `csharp setup.csx` in the installation folder.
using System.IO;
using System.Reflection;
using Microsoft.Win32;

string installFolder = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar;
Version version = AssemblyName.GetAssemblyName(Path.Combine(installFolder, "Fog.Evdania.Application.dll")).Version;
string release = version.Major + "." + version.Minor;
string key = @"HKEY_LOCAL_MACHINE\Software\evdania GmbH\FOG\" + release;
Registry.SetValue(key, "Install path", installFolder);
string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "evdania", "FOG", release);
Directory.CreateDirectory(dataFolder);
Console.WriteLine("setup: " + key + " \"Install path\" = " + installFolder + "; data folder " + dataFolder);
