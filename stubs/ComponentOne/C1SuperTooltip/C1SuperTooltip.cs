// Plain stand-in for ComponentOne C1SuperTooltip: rich tooltips shown as plain WinForms tooltips.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1SuperTooltip
{
    public class C1SuperTooltip : Component
    {
        private readonly ToolTip toolTip = new ToolTip();

        public C1SuperTooltip()
        {
        }

        public C1SuperTooltip(IContainer container) : this()
        {
            container?.Add(this);
        }

        public Font Font { get; set; }

        public bool ShowAlways
        {
            get { return toolTip.ShowAlways; }
            set { toolTip.ShowAlways = value; }
        }

        /// <summary>Sets the tooltip text; markup tags of the C1 text are removed.</summary>
        public void SetToolTip(Control control, string text)
        {
            toolTip.SetToolTip(control, System.Text.RegularExpressions.Regex.Replace(text ?? string.Empty, "<[^>]+>", string.Empty));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
