using System;
using System.Reflection;
using System.IO;

namespace Evdania.Viewer.ManagerInterface
{
    /// <summary>
    /// Factory that loads the viewer core assembly at run time and hands back its manager only
    /// through the contracts, so callers need no compile-time reference to the core.
    /// </summary>
    public class ViewerManagerFabrik
    {
        /// <summary>
        /// Returns null when the manager cannot be created; callers must check the result before
        /// use.
        /// </summary>
        public static IViewer2Fog GetViewer2Fog(string configPath, string logfile)
        {
            string dllName = "Evdania.Viewer.Core.dll";
            string klassenName = "Evdania.Viewer.Core.ViewerManager";
            object[] constructorArgs = new object[] { configPath, logfile };
            return GetInterface<IViewer2Fog>(dllName, klassenName, constructorArgs);
        }

        private static T GetInterface<T>(string dllName, string klassenName)
        {
            T intf = default(T);
            try
            {
                // Uses the parameterless constructor; any failure, including a missing core
                // assembly or a failed cast to T, yields default(T) instead of an exception.
                Assembly asm = GetDll(dllName);
                intf = (T)asm.CreateInstance(klassenName);
            }
            catch (Exception)
            {
                intf = default(T);
            }
            return intf;
        }

        /// <summary>
        /// Eine gewünschte Schnittstelle bzw. Klasse regeln
        /// </summary>
        /// <typeparam name="T">Schnittstellenname</typeparam>
        /// <param name="dllName">Dll Name</param>
        /// <param name="klassenName">Klassenname wo die Schnittstelle implementiert ist</param>
        /// <param name="constructorArgs">Konstruktuor Argumente</param>
        /// <returns>Schnittstelle vom Typ = T</returns>
        private static T GetInterface<T>(string dllName, string klassenName, object[] constructorArgs)
        {
            T intf = default(T);
            try
            {
                // Case-insensitive type lookup; the arguments must match a public constructor of
                // the class, or null is returned. A core assembly that cannot be loaded also
                // gives null.
                Assembly asm = GetDll(dllName);
                intf = (T)asm.CreateInstance(klassenName, true,
                    BindingFlags.Default, null, constructorArgs, null, null);
            }
            catch (Exception)
            {
                intf = default(T);
            }
            return intf;
        }

        /// <summary>
        /// Dll Assemblieren
        /// </summary>
        /// <param name="dllName">Dll Name</param>
        private static Assembly GetDll(string dllName)
        {
            Assembly asm = null;
            Assembly[] assms = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly a in assms)
            {
                // FullName is the display name with version and culture, so a plain file name
                // never matches here and loading falls through to the file path.
                if (a.FullName == dllName)
                {
                    asm = a;
                    break;
                }
            }
            if (asm == null)
            {
                // Looks beside this assembly first, so the core is found regardless of the process
                // working directory.
                string dllPath = new System.IO.FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).DirectoryName;
                try
                {
                    asm = System.Reflection.Assembly.LoadFrom(dllPath + "\\" + dllName);
                }
                catch (Exception)
                {
                    // Fallback resolves the bare name against the working directory; a failure
                    // here escapes to GetInterface, which returns default(T).
                    asm = System.Reflection.Assembly.LoadFrom(dllName);
                }
            }
            return asm;
        }

        /// <summary>
        /// gibt es die Assembly dll
        /// </summary>
        /// <param name="dllName">gibt es die Assembly dll im ausführbaren Verzeichnis</param>
        /// <returns>Trueif Assembly existiert im ausführbaren Verzeichnis</returns>
        public static bool ExistAssembly(string dllName)
        {
            // Checks only the directory of this assembly, not the working-directory fallback used
            // when loading.
            string dllPath = new System.IO.FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).DirectoryName;
            return File.Exists(dllPath + "\\" + dllName);
        }

    }
}
