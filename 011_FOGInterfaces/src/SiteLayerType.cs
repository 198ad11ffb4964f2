namespace FOG.Interfaces
{
    /// <summary>
    /// Kind of site layer; Mixed (0) is the default value.
    /// </summary>
    public enum SiteLayerType
    {
        Mixed = 0,
        Storm = 1,
        Sanitary = 2,
        // other spellings the callers use: the plain site layer is the default kind, the
        // separate-system layer the sanitary one
        Layer = Mixed,
        Separate = Sanitary,
        // no site layer: a member of its own
        Unknown = -1
    }
}
