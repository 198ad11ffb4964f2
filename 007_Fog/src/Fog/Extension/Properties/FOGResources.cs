namespace FOG.Extension.Properties
{
    /// <summary>
    /// The older name of <see cref="Fog.Extension.Properties.Resources"/>: the older FOG.Extension.* classes
    /// read their texts through it, from the same Fog.Extension.Properties.Resources resources.
    /// </summary>
    internal class Resources : Fog.Extension.Properties.Resources
    {
    }
}
