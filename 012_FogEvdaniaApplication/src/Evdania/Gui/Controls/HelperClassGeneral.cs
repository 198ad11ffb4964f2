using System;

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
    }
}
