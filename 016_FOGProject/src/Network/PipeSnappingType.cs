namespace FOG.Project.Network {

    /// <summary>
    /// Snapping by network logic or by spatial location.
    /// </summary>
    public enum PipeSnappingType {

        Logical,

        Spatial
    }
}
