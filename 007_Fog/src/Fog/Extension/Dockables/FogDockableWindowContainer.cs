namespace Fog.Extension.Dockables
{
    using System.Windows.Forms;

    /// <summary>
    /// A window that can be used as parent container.
    /// </summary>
    public partial class FogDockableWindowContainer
    : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FogDockableWindowContainer"/> class.
        /// </summary>
        public FogDockableWindowContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed;
        /// otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only non-null when designer components were added, so a plain
            // container disposes nothing extra here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
