namespace FOG.Interfaces
{
    /// <summary>
    /// Type of the fog object property.
    /// </summary>
    public enum FogObjectPropertyType : int
    {
        /// <summary>
        /// Unknown is zero. Domain and Field are separate from the primitive kinds.
        /// </summary>
        Unknown = 0,
        Boolean = 1,
        Short = 2,
        Integer = 3,
        Float = 4,
        Double = 5,
        Date = 6,
        String = 7,
        Domain = 8,
        Field = 9
    }
}
