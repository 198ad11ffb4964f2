/*
 * Pairs a parameter set with its editing control and extension, initializing the control at most
 * once and unbinding it from its items on request.
 */
using FOG.Interfaces;

namespace FOG.Project.SpecificObjects.Parameters
{
    class VisualizableParameterSet
    {
        public IFogParameterSet ParameterSet { get; set; }
        public IFogParameterControl Control { get; set; }
        public IFogExtension Extension { get; set; }

        public void InitializeControlIfRequired()
        {
            if (Control.IsInitialized)
            {
                return;
            }

            // The extension is assigned before Initialize runs, so the control already has it
            // during initialization.
            var extensionAware = Control as IFogExtensionAware;
            if (extensionAware != null)
            {
                extensionAware.Extension = Extension;
            }

            Control.Initialize(ParameterSet);
        }

        public void DisconnectControls()
        {
            Control.UnbindFromItems();
        }
    }
}
