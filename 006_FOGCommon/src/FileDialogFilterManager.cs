using System.Collections.Generic;
using System.Linq;
using FOG.Common.Properties;

namespace FOG.Common
{
    /// <summary>
    /// Builds the Filter string of a file dialog, for example "Shapefiles (*.shp)|*.shp".
    /// </summary>
    public sealed class FileDialogFilterManager
    {
        private readonly List<FileDialogFilter> m_filters = new List<FileDialogFilter>();

        /// <summary>
        /// The filter that offers all files.
        /// </summary>
        public static string AllFilesFilter
        {
            get { return string.Format("{0} (*.*)|*.*", Resources.ALL_FILES_FILTER_NAME); }
        }

        /// <summary>
        /// When set, MakeFilters ends with the all-files filter.
        /// </summary>
        public bool AddAllFilesFilterToTheEnd { get; set; }

        public void AddFilter(string name, string extension)
        {
            AddFilter(new FileDialogFilter(name, extension));
        }

        public void AddFilter(FileDialogFilter filter)
        {
            m_filters.Add(filter);
        }

        public string MakeFilters()
        {
            IEnumerable<string> filters = m_filters.Select(filter => MakeFilter(filter.Name, filter.Extension));
            if (AddAllFilesFilterToTheEnd)
            {
                filters = filters.Concat(new[] { AllFilesFilter });
            }
            return string.Join("|", filters.ToArray());
        }

        private static string MakeFilter(string name, string extension)
        {
            string pattern = "*." + (extension ?? string.Empty).TrimStart('*', '.');
            return string.Format("{0} ({1})|{1}", name, pattern);
        }
    }
}
