namespace FOG.Interfaces
{
    /// <summary>
    /// Special Site Layer in FOG, so called Storm Layers define sumed up site areas of residendial or industrial areas (e.g. in one
    /// storm layer) and other types of areas (like parking lots, roofs etc.) in another storm layer.
    /// </summary>
    public interface IFogStormSiteLayer : IFogSiteLayer
    {
        /// <summary>
        /// Default levels when no custom pervious level is used.
        /// </summary>
        double DefaultPerviousLevel { get; }
        double DefaultImperviousLevel { get; }
        /// <summary>
        /// If true a custom pervious level replaces the default.
        /// </summary>
        bool UseCustomPerviousLevel { get; }
    }
}
