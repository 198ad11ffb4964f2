namespace FOG.Project.Network {

    /// <summary>
    /// Snapping by network logic or by spatial location.
    /// </summary>
    public enum PipeSnappingType {

        Logical,

        Spatial,

        // other spellings the callers use
        Logic = Logical
    }
}
