namespace FOG.Interfaces
{
    /// <summary>
    /// In fog the collector and site areas might need to be discriminated by more
    /// detailed parameters - the ISourceAreaType provides information about the 
    /// seperate collector or site area making it possible onyl show the fitting ones
    /// in the source or consumer engine
    /// </summary>
    public interface IFogRunoffSourceAreaType
    {
        /// <summary>
        /// Identifing number of the collector types like the type is coded in the element itself
        /// but there are siginificant differences
        /// </summary>
        int CatchmentType { get; }
        /// <summary>
        /// Element that stores areas of this type.
        /// </summary>
        IFogElement Element { get; }
        /// <summary>
        /// If the area represents a collector area like in fog7elements
        /// </summary>
        bool IsCatchment { get; }
        /// <summary>
        /// If the area represents a site area like in fog7elements
        /// </summary>
        bool IsSite { get; }
        /// <summary>
        /// Name of this area type.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// If true the default behavior after creating a new area is to edit it, in case
        /// of the separate areas it is undesired
        /// </summary>
		bool EditItemAfterCreation { get; }
    }
}
