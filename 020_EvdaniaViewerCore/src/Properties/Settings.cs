/*
 * Holds the per-user viewer preferences through ApplicationSettingsBase. Each property reads and
 * writes the stored value under its own name, and the attribute defaults apply until a user value
 * has been saved. All callers share one synchronized instance, Default, and changes last beyond
 * the session only when they are saved through the base class.
 */
using System.Collections.Specialized;
using System.Configuration;

namespace Evdania.Viewer.Core.Properties
{
    /// <summary>The viewer's user settings (last files, formats, display options).</summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that concurrent property access is serialized.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        /// <summary>Most recently used databases, newest first.</summary>
        [UserScopedSetting]
        public StringCollection MRU
        {
            // Unlike the other settings, MRU declares no default value.
            get { return (StringCollection)this["MRU"]; }
            set { this["MRU"] = value; }
        }

        /// <summary>
        /// Defaults to 8, the stored limit for the MRU list; nothing in this class trims MRU to
        /// that limit.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("8")]
        public int MaxMRU
        {
            get { return (int)this["MaxMRU"]; }
            set { this["MaxMRU"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastUsedVersion
        {
            get { return (string)this["LastUsedVersion"]; }
            set { this["LastUsedVersion"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool InterneDarstellung
        {
            get { return (bool)this["InterneDarstellung"]; }
            set { this["InterneDarstellung"] = value; }
        }

        /// <summary>
        /// A custom pattern: day, month and four-digit year separated by dots, then hours on a
        /// 24-hour clock and minutes.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("dd.MM.yyyy HH:mm")]
        public string DateFormat
        {
            get { return (string)this["DateFormat"]; }
            set { this["DateFormat"] = value; }
        }

        /// <summary>
        /// N3 is the standard number format with group separators and three decimals, so 1234.5
        /// becomes 1,234.500 under the invariant culture.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("N3")]
        public string NumberFormat
        {
            get { return (string)this["NumberFormat"]; }
            set { this["NumberFormat"] = value; }
        }
    }
}
