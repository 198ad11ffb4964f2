using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using Evdania.Extran.Database;

namespace Evdania.Viewer.Core
{
    /// <summary>An add-on that brings a database up to the version the configuration needs.</summary>
    public interface IUpdateDB
    {
        /// <summary>True when the database was changed.</summary>
        bool Update(DirectDatabase database);
    }

    /// <summary>An add-on that imports data into a new database and returns its file name.</summary>
    public interface IImport
    {
        Icon Icon { get; set; }
        string ImportInNewDB();
        string ImportInNewDB(Importdefinition import);
    }

    /// <summary>An add-on that exports the database.</summary>
    public interface IExport
    {
        bool SimpleExport(DirectDatabase database);
    }

    /// <summary>An add-on that computes a table (for an element and period).</summary>
    public interface IExtras
    {
        DataTable GetTable(DirectDatabase database);
        DataTable GetTable(DirectDatabase database, string element, DateTime? start, DateTime? end);
    }

    /// <summary>An add-on that does its work on its own.</summary>
    public interface ISimpleExtras
    {
        void DoWork();
    }

    /// <summary>What an import add-on reads: its kind and the files.</summary>
    public class Importdefinition
    {
        public string Art { get; set; }
        public string[] Dateien { get; set; } = new string[0];
    }

    /// <summary>
    /// Loads the add-ons the configuration names (an assembly beside the viewer and a class in it)
    /// and creates them as the contract asked for.
    /// </summary>
    public static class ExtraFabrik
    {
        private static string Pfad(string assemblyName)
        {
            string dir = Path.GetDirectoryName(typeof(ExtraFabrik).Assembly.Location) ?? string.Empty;
            string file = assemblyName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) ? assemblyName : assemblyName + ".dll";
            return Path.Combine(dir, file);
        }

        public static bool ExistAssembly(string assemblyName)
        {
            return !string.IsNullOrEmpty(assemblyName) && File.Exists(Pfad(assemblyName));
        }

        /// <summary>The add-on as T; null when its assembly or class is missing or is no T.</summary>
        public static T GetInterface<T>(string assemblyName, string className, params object[] args) where T : class
        {
            if (!ExistAssembly(assemblyName))
            {
                return null;
            }
            try
            {
                Type type = Assembly.LoadFrom(Pfad(assemblyName)).GetType(className, false, true);
                return type == null ? null : Activator.CreateInstance(type, args.Length == 0 ? null : args) as T;
            }
            catch (Exception e)
            {
                Evdania.IO.Logger.Log.Message(e);
                return null;
            }
        }
    }
}
