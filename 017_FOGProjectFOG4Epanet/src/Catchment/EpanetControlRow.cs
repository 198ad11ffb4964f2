/*
 * Base for editable rows: keeps the row's object id, its edit flags and a map from string keys to
 * the WinForms controls that show it.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace FOG.Project.FOG4Epanet.Catchment
{
    internal abstract class EpanetControlRow
    {
        /// <summary>
        /// New rows start with OID -1 and IsUsed true, while the other flags default to false.
        /// </summary>
        protected EpanetControlRow()
        {
            OID = -1;
            IsUsed = true;
            Controls = new Dictionary<string, Control>();
        }

        public int OID { get; set; }

        public bool Deleted { get; set; }

        public bool Changed { get; set; }

        public bool IsGrouped { get; set; }

        public bool IsUsed { get; set; }

        public IDictionary<string, Control> Controls { get; set; }

        public object Tag { get; set; }

        /// <summary>
        /// A null key is ignored, and an existing key is replaced.
        /// </summary>
        public void SetControl(string key, Control control)
        {
            if (key != null)
            {
                Controls[key] = control;
            }
        }

        /// <summary>
        /// Returns null when the key is null or not present.
        /// </summary>
        public Control GetControl(string key)
        {
            Control ctrl = null;
            if (key != null)
            {
                Controls.TryGetValue(key, out ctrl);
            }
            return ctrl;
        }

        public void ResetRowStatus()
        {
            Deleted = Changed = false;
        }
    }
}
