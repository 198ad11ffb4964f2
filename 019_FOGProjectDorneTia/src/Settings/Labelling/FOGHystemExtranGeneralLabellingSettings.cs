using FOG.Interfaces;
using System;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>General Labelling settings</summary>
    public sealed class FOGHystemExtranGeneralLabellingSettings : Fog.Application.Settings.FogSettings
    {
        /// <summary>
        /// Creates new instance of the class
        /// </summary>
        /// <param name="project">object which implements <see cref="ICalveNia"/> interface</param>
        /// <exception cref="ArgumentNullException"><paramref name="project"/> is null a reference</exception>
        public FOGHystemExtranGeneralLabellingSettings(ICalveNia project)
            : base(project.ConfigurationManager.Extension)
        {
            // This group has no control of its own; it only holds the layer and scale
            // sub-settings.
            this.Name = "General";
            this.AddSubSettings(new FOGHystemExtranGeneralLabellingLayerSettings(project));
            // The scale sub-settings are added after the layer sub-settings, and both receive the
            // same project.
            this.AddSubSettings(new FOGHystemExtranGeneralLabellingScaleSettings(project));
        }

        /// <summary>Name of settings to be displayed in GUI</summary>
        public override string DisplayName
        {
            get { return Properties.Resources.SETTINGS_GENERAL; }
        }

        /// <summary>Creates control for visualising setting</summary>
        /// <returns>No UI representation, so null is returned</returns>
        protected override System.Windows.Forms.Control CreateControl()
        {
            // Returning null means this group shows no page; only its sub-settings have UI.
            return null;
        }
    }
}
