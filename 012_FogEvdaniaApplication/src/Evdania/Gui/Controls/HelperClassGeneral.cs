using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using C1.Win.C1TrueDBGrid;

namespace Evdania.Gui.Controls
{
    /// <summary>
    /// General helpers of the Evdania user interface.
    /// </summary>
    public static class HelperClassGeneral
    {
        /// <summary>
        /// Environment variable that marks a machine of the maker's internal (HE7-intern) users.
        /// </summary>
        private const string HE7_INTERN_VARIABLE = "HE7INTERN";

        /// <summary>
        /// True for internal users: the variable HE7INTERN is set to "1" or "true".
        /// Internal users see extra tools (e.g. the update checker test).
        /// </summary>
        public static bool HE7intern()
        {
            string value = Environment.GetEnvironmentVariable(HE7_INTERN_VARIABLE);
            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Name of the product, used for the folders of its settings.</summary>
        public static string ProductName
        {
            get { return "Evdania"; }
        }

        /// <summary>Folder of the user's own settings (local application data\Evdania), created when missing.</summary>
        public static string GetLocalApplicationPath()
        {
            return EnsureFolder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ProductName));
        }

        /// <summary>Folder of the settings shared by all users (common application data\Evdania), created when missing.</summary>
        public static string GetCommonApplicationPath()
        {
            return EnsureFolder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ProductName));
        }

        /// <summary>The configuration file of the running program (the .config beside it).</summary>
        public static string GetConfigFilePath()
        {
            Assembly program = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            return program.Location + ".config";
        }

        private static string EnsureFolder(string path)
        {
            try
            {
                Directory.CreateDirectory(path);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return path;
        }

        /// <summary>
        /// True when the version used last is older than the current one (both "major.minor...");
        /// an empty or unreadable last version counts as older.
        /// </summary>
        public static bool GetIsLastUsedProgramVersionOlder(string lastUsedVersion, string currentVersion)
        {
            Version last, current;
            if (!Version.TryParse(currentVersion ?? string.Empty, out current))
            {
                return false;
            }
            if (!Version.TryParse(lastUsedVersion ?? string.Empty, out last))
            {
                return true;
            }
            return last < current;
        }

        /// <summary>
        /// Replaces the placeholders [[Key]] of a configuration text by the display texts of the
        /// resources; a key without a text stays as it is.
        /// </summary>
        public static string ReplaceDisplayTexts(string text, ResourceManager resources)
        {
            if (string.IsNullOrEmpty(text) || resources == null)
            {
                return text;
            }
            return Regex.Replace(text, @"\[\[(\w+)\]\]", m => resources.GetString(m.Groups[1].Value) ?? m.Value);
        }

        /// <summary>True when the point lies on one of the screens.</summary>
        public static bool IsCoordinateValid(int x, int y)
        {
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.WorkingArea.Contains(x, y))
                {
                    return true;
                }
            }
            return false;
        }

        private static string GridLayoutFile(string name)
        {
            string folder = EnsureFolder(Path.Combine(GetLocalApplicationPath(), "GridLayouts"));
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return Path.Combine(folder, name + ".xml");
        }

        /// <summary>Saves the column layout of the grid under the window's name.</summary>
        public static void SaveFileGridLayout(C1TrueDBGrid grid, string name)
        {
            grid.SaveLayout(GridLayoutFile(name));
        }

        /// <summary>Applies the layout saved under the name, if there is one.</summary>
        public static void LoadFileGridLayout(C1TrueDBGrid grid, string name)
        {
            string file = GridLayoutFile(name);
            if (File.Exists(file))
            {
                grid.LoadLayout(file);
            }
        }

        public static void DeleteFileGridLayout(string name)
        {
            string file = GridLayoutFile(name);
            if (File.Exists(file))
            {
                File.Delete(file);
            }
        }
    }
}
