// Plain stand-in for the ArcMap host: registers the COM classes of the plug-in assemblies as regasm would,
// and reads back the component categories the stand-in ESRI.ArcGIS.ADF.CATIDs classes recorded.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF.CATIDs;

namespace ArcMap
{
    /// <summary>Calls the [ComRegisterFunction] of every public class carrying a GuidAttribute.</summary>
    public class Registrar
    {
        // stand-ins and outside libraries that hold no plug-ins
        private static readonly string[] SkippedNames = { "ArcMap", "ArcObjects", "LicProtector", "stdole", "FOGMainExtensionLib", "mscorlib", "netstandard" };
        private static readonly string[] SkippedPrefixes = { "System.", "Microsoft.", "xunit", "testhost", "NetTopologySuite", "Ionic.", "DotNetZip", "ProjNet" };

        private readonly Dictionary<Guid, Type> m_byGuid = new Dictionary<Guid, Type>();
        private readonly Dictionary<string, Type> m_byProgId = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The assemblies loaded from the folder (or given).</summary>
        public List<Assembly> Assemblies { get; } = new List<Assembly>();

        /// <summary>The classes whose register function ran.</summary>
        public List<Type> Registered { get; } = new List<Type>();

        /// <summary>Loads every plug-in assembly in the folder and registers it; assemblies that fail to load are skipped.</summary>
        public void RegisterFolder(string folder)
        {
            var files = Directory.GetFiles(folder, "*.dll").Concat(Directory.GetFiles(folder, "*.exe")).OrderBy(f => f, StringComparer.OrdinalIgnoreCase);
            foreach (string file in files)
            {
                string name = Path.GetFileNameWithoutExtension(file);
                if (IsSkipped(name))
                {
                    continue;
                }
                Assembly assembly;
                try
                {
                    AssemblyName.GetAssemblyName(file);
                    assembly = Assembly.LoadFrom(file);
                    if (!assembly.GetReferencedAssemblies().Any(r => r.Name == "ArcObjects"))
                    {
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Log($"skipped {Path.GetFileName(file)}: {e.Message}");
                    continue;
                }
                RegisterAssembly(assembly);
            }
        }

        private static bool IsSkipped(string name)
        {
            return SkippedNames.Contains(name, StringComparer.OrdinalIgnoreCase)
                || SkippedPrefixes.Any(p => name.StartsWith(p, StringComparison.OrdinalIgnoreCase))
                || name.EndsWith(".Tests", StringComparison.OrdinalIgnoreCase)
                || name.EndsWith(".resources", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Registers the public classes of one assembly, as regasm would.</summary>
        public void RegisterAssembly(Assembly assembly)
        {
            if (Assemblies.Contains(assembly))
            {
                return;
            }
            Assemblies.Add(assembly);
            foreach (Type type in PublicClasses(assembly))
            {
                try
                {
                    m_byGuid[type.GUID] = type;
                    m_byProgId[ProgIdOf(type)] = type;
                    // Unlike regasm, which registers every public COM-visible class that has a
                    // public parameterless constructor, whether or not it carries a GuidAttribute,
                    // the register function runs here only for classes with an explicit
                    // GuidAttribute, and no constructor check is made.
                    MethodInfo register = type.IsDefined(typeof(GuidAttribute), false) && !IsComHidden(type) ? FindRegisterFunction(type) : null;
                    if (register != null)
                    {
                        register.Invoke(null, new object[] { type });
                        Registered.Add(type);
                    }
                }
                catch (Exception e)
                {
                    Log($"register {type.FullName} failed: {(e.InnerException ?? e).Message}");
                }
            }
        }

        private static IEnumerable<Type> PublicClasses(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                Log($"{assembly.GetName().Name}: some types fail to load ({e.LoaderExceptions.FirstOrDefault()?.Message})");
                types = e.Types.Where(t => t != null).ToArray();
            }
            return types.Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && (t.IsPublic || t.IsNestedPublic));
        }

        private static bool IsComHidden(Type type)
        {
            // Only the class's own ComVisibleAttribute is read, so an assembly-level
            // ComVisible(false) is ignored here; regasm honours that attribute and hides every
            // class that lacks its own ComVisible(true).
            var visible = (ComVisibleAttribute)Attribute.GetCustomAttribute(type, typeof(ComVisibleAttribute), false);
            return visible != null && !visible.Value;
        }

        /// <summary>The register function of the class or its nearest base class, as regasm looks it up.</summary>
        private static MethodInfo FindRegisterFunction(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] p = m.GetParameters();
                    if (m.IsDefined(typeof(ComRegisterFunctionAttribute), false) && p.Length == 1 && p[0].ParameterType == typeof(Type))
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        /// <summary>The ProgID regasm gives a class: its ProgIdAttribute, else its full name.</summary>
        public static string ProgIdOf(Type type)
        {
            var progId = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute), false);
            return progId != null ? progId.Value : type.FullName;
        }

        /// <summary>The classes this registrar registered in the component category (a CATIDs class name such as "MxExtension").</summary>
        public List<Type> Category(string category)
        {
            Type catid = typeof(MxExtension).Assembly.GetType("ESRI.ArcGIS.ADF.CATIDs." + category);
            var keys = catid?.GetField("Registered", BindingFlags.Public | BindingFlags.Static)?.GetValue(null) as List<string>;
            var result = new List<Type>();
            if (keys == null)
            {
                return result;
            }
            string[] copy;
            lock (keys)
            {
                copy = keys.ToArray();
            }
            foreach (string key in copy)
            {
                int open = key.LastIndexOf('{');
                Guid guid;
                if (open >= 0 && Guid.TryParse(key.Substring(open).Trim('{', '}'), out guid))
                {
                    Type type = Registered.FirstOrDefault(t => t.GUID == guid);
                    if (type != null && !result.Contains(type))
                    {
                        result.Add(type);
                    }
                }
            }
            return result;
        }

        /// <summary>The class a UID names: "{guid}" or a ProgID.</summary>
        public Type FindClass(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            Guid guid;
            Type type;
            if (Guid.TryParse(id.Trim('{', '}'), out guid))
            {
                return m_byGuid.TryGetValue(guid, out type) ? type : null;
            }
            return m_byProgId.TryGetValue(id, out type) ? type : null;
        }

        internal static void Log(string message)
        {
            Trace.WriteLine("ArcMap: " + message);
            Console.Error.WriteLine("ArcMap: " + message);
        }
    }
}
