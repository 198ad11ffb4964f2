using Fog.Application.Settings;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>
    /// Settings page for the label format of one layer (the element named); the subclass holds
    /// the format and its page.
    /// </summary>
    public abstract class SingleLayerLabelingFormatSetting : FogSettings
    {
        protected SingleLayerLabelingFormatSetting(ICalveNia project, string elementName)
            : base(project.ConfigurationManager.Extension)
        {
            Name = "Format";
        }

        public override string DisplayName
        {
            get { return Properties.Resources.SETTINGS_FORMAT; }
        }
    }
}
