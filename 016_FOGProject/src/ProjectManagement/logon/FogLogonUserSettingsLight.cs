/*
 * Mirrors two logon-dialog values for one user: the user's name, and whether logon is automatic,
 * which is stored as a typed setting under the dialog's section. Load fills both from a user. Save
 * writes the flag back only to the user whose name matches the loaded one, then persists that
 * user's settings.
 */
namespace FOG.Project.ProjectManagement.logon
{
    using FOG.Interfaces;
    using System;

    public class FogLogonUserSettingsLight
    {
        private const string DIALOG_ID = "Logon dialog";
        private const string IS_AUTO_LOGON = "Is Automatic Logon";

        public bool IsAutomatedLogon { get; set; }

        public string UserName { get; set; }

        public void Load(IFogUser user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }
            bool? nullableTypedValue = user.GetNullableTypedValue<bool>("Logon dialog", "Is Automatic Logon");
            // A flag that was never stored reads as false.
            this.IsAutomatedLogon = nullableTypedValue.HasValue ? nullableTypedValue.GetValueOrDefault() : false;
            this.UserName = user.UserName;
        }

        public void Save(IFogUser user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }
            // The name comparison is ordinal and case-sensitive. Because UserName starts as null,
            // calling Save before Load throws unless the user's own name is also null.
            if (user.UserName != this.UserName)
            {
                throw new ArgumentException(string.Format("User is expected to be of name '{0}' but was {1}", this.UserName ?? string.Empty, user.UserName));
            }
            user.SetTypedValue<bool>("Logon dialog", "Is Automatic Logon", this.IsAutomatedLogon);
            user.SaveSettings();
        }
    }
}
