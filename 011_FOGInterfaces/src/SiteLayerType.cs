namespace FOG.Interfaces
{
    /// <summary>
    /// Kind of site layer; Mixed (0) is the default value.
    /// </summary>
    public enum SiteLayerType
    {
        Mixed = 0,
        Storm = 1,
        Sanitary = 2
    }
}
