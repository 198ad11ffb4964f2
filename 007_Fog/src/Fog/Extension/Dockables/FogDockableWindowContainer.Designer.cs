namespace Fog.Extension.Dockables
{
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// A window that can be used as parent container.
    /// </summary>
    public partial class FogDockableWindowContainer
    : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Initializes the component
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FogDockableWindowContainer));
            SuspendLayout();

            // FogDockableWindowContainer
            AutoScaleMode = AutoScaleMode.Inherit;
            Name = "FogDockableWindowContainer";
            resources.ApplyResources(this, "$this");
            ResumeLayout(false);
        }
    }
}
