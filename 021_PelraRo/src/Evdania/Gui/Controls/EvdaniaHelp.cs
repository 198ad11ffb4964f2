using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Evdania.Gui.Controls
{
    /// <summary>
    /// Where the program's help is found: the compiled help file and the window the help viewer is
    /// opened for.
    /// </summary>
    public static class EvdaniaHelp
    {
        private static Control s_HelpParent;
        private static string s_HelpFile;

        /// <summary>
        /// An invisible window that owns the help viewer, so the viewer stays open when the dialog
        /// that asked for it closes.
        /// </summary>
        public static Control SecretHelpParentWindow
        {
            get
            {
                if (s_HelpParent == null || s_HelpParent.IsDisposed)
                {
                    s_HelpParent = new Control();
                    s_HelpParent.CreateControl();
                }
                return s_HelpParent;
            }
        }

        /// <summary>
        /// The help file; by default "Hilfe.chm" beside the program's assembly.
        /// </summary>
        public static string HelpFile
        {
            get
            {
                if (string.IsNullOrEmpty(s_HelpFile))
                {
                    string dir = Path.GetDirectoryName((Assembly.GetEntryAssembly() ?? typeof(EvdaniaHelp).Assembly).Location);
                    s_HelpFile = Path.Combine(dir ?? string.Empty, "Hilfe.chm");
                }
                return s_HelpFile;
            }
            set { s_HelpFile = value; }
        }
    }
}
