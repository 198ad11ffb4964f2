/*
 * Describes a layer-based validation: the name of the result layer it produces, its title, the
 * validators that fill that layer, and the flags deciding whether error checking may run it.
 */
namespace FOG.Project.Validation
{
    using System.Collections.Generic;

    using FOG.Interfaces;

    public class FogLayerValidationDefinition : FogAnyValidationDefinition, IFogLayerValidationDefinition2
    {
        /// <summary>
        /// The public constructor chains here so that Validators is already a List before
        /// validators are appended to it.
        /// </summary>
        private FogLayerValidationDefinition()
        {
            Validators = new List<IFogLayerValidator>();
        }

        public FogLayerValidationDefinition(string layerName, params IFogLayerValidator[] validators)
            : this()
        {
            // Starts configurable, with error-layer construction configurable but off, so error
            // checking skips it until settings turn it on.
            IsConfigurable = true;
            IsErrorLayerConstructionConfigurable = true;
            IsLayerRequiringRecreate = true;
            
            LayerName = layerName;
            Title = layerName;
            ((List<IFogLayerValidator>)Validators).AddRange(validators);
        }

        public string LayerName { get; set; }

        public string Title { get; set; }

        public bool IsLayerRequiringRecreate { get; set; }

        public bool IsErrorLayerConstructionConfigurable { get; set; }

        public bool IsErrorLayerConstructionOn { get; set; }

        public IList<IFogLayerValidator> Validators { get; private set; }
    }
}
