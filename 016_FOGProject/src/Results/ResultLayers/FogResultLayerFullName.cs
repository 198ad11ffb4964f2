namespace FOG.Project.Results.ResultLayers
{
    using FOG.Interfaces;

    /// <summary>
    /// Represents full name of fog result layer
    /// </summary>
    public class FogResultLayerFullName : IFogResultLayerFullName
    {
        /// <summary>
        /// Initializes new instance of <see cref="FogResultLayerFullName"/> class
        /// </summary>
        /// <param name="name">Name of the layer</param>
        /// <param name="description">Description of the layer</param>
        /// <param name="category">Category of the layer</param>
        /// <param name="unit">Unit of the layer values</param>
        public FogResultLayerFullName(string name, string description, string category, string unit)
        {
            this.Name = name;
            this.Description = description;
            this.LayerCategory = category;
            this.Unit = unit;
            // New layers start hidden unless IsVisible is set afterwards.
            this.IsVisible = false;
        }

        /// <summary>
        /// Gets name of the layer
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets Description of the layer
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets category of the layer
        /// </summary>
        public string LayerCategory { get; set; }

        /// <summary>
        /// Gets unit of the layer values
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// Gets is layer will be visible at start or not
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object"/>.</returns>
        public override int GetHashCode()
        {
            // The hash uses only Name and LayerCategory, with null treated as empty, so names
            // differing only in description or unit hash alike.
            return (this.Name ?? string.Empty).GetHashCode() ^
                   (this.LayerCategory ?? string.Empty).GetHashCode();
        }
    }
}
