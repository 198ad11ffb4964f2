using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project.Validation
{
    /// <summary>
    /// Validation definition.
    /// </summary>
    public sealed class FogValidationDefinition : FogAnyValidationDefinition, IFogValidationDefinition
    {
        /// <summary>
        /// Defaults describe a user-configurable check with editing warnings and error-layer
        /// construction both switched on; the constructors below start from these.
        /// </summary>
        private FogValidationDefinition()
        {
            Validators = new List<IFogValidator>();

            IsConfigurable = true;

            IsObjectEditingWarningConfigurable = true;
            IsErrorLayerConstructionConfigurable = true;

            IsObjectEditingWarningsOn = true;
            IsErrorLayerConstructionOn = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FogValidationDefinition"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="text">The text.</param>
        /// <param name="layerName">Name of the layer.</param>
        /// <param name="validators">The validators.</param>
        public FogValidationDefinition(string name, string text, string layerName, params IFogValidator[] validators)
            : this()
        {
            Name = name;
            Text = text;
            LayerName = layerName;
            ((List<IFogValidator>) Validators).AddRange(validators);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FogValidationDefinition"/> class.
        /// </summary>
        /// <param name="validators">The validators.</param>
        private FogValidationDefinition(params IFogValidator[] validators)
            : this()
        {
            Text = null;
            LayerName = null;
            ((List<IFogValidator>) Validators).AddRange(validators);
            // An internal definition has no text or layer, so it cannot be configured and never
            // builds an error layer. Editing warnings stay on and configurable.
            IsConfigurable = false;
            IsErrorLayerConstructionConfigurable = false;
            IsErrorLayerConstructionOn = false;
        }

        /// <summary>
        /// Creates the internal object validator.
        /// </summary>
        /// <param name="validators">The validators.</param>
        /// <returns>Instance of validation.</returns>
        public static FogValidationDefinition CreateInternalObjectValidator(params IFogValidator[] validators)
        {
            return new FogValidationDefinition(validators);
        }

        /// <summary>
        /// Gets the name of the layer.
        /// </summary>
        /// <value>The name of the layer.</value>
        public string LayerName { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether ID is configurable.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is configurable; otherwise, <c>false</c>.
        /// </value>
        public bool IsObjectEditingWarningConfigurable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is warnings on.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is warnings on; otherwise, <c>false</c>.
        /// </value>
        public bool IsObjectEditingWarningsOn { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether ID is configurable.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is configurable; otherwise, <c>false</c>.
        /// </value>
        public bool IsErrorLayerConstructionConfigurable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is on.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is on; otherwise, <c>false</c>.
        /// </value>
        public bool IsErrorLayerConstructionOn { get; set; }


        /// <summary>
        /// Gets the validators.
        /// </summary>
        /// <value>The validators.</value>
        public IList<IFogValidator> Validators { get; private set; }

        /// <summary>
        /// Gets the validators.
        /// </summary>
        /// <value>The validators.</value>
        IList<IFogLayerValidator> IFogLayerValidationDefinition.Validators
        {
            // Builds a new list on each access, so changes to it do not reach Validators. The cast
            // throws if any validator does not implement IFogLayerValidator.
            get { return Validators.Cast<IFogLayerValidator>().ToList(); }
        }

        /// <summary>
        /// Gets the validators.
        /// </summary>
        /// <value>The validators.</value>
        IList<IFogObjectValidator> IFogObjectValidationDefinition.Validators
        {
            // Builds a new list on each access. The cast throws if any validator does not
            // implement IFogObjectValidator.
            get { return Validators.Cast<IFogObjectValidator>().ToList(); }
        }
    }
}
