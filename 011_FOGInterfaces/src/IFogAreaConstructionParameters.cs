namespace FOG.Interfaces
{
    /// <summary>
    /// This interface is for storing parameters for the future area construction.
    /// It is to support methods that create areas with additional parameters.
    /// Exact implementation is not defined now.
    /// </summary>
    public interface IFogAreaConstructionParameters : IFogClone
    {
        /// <summary>
        /// This is for volatile information that exists only
        /// during particular invocation of method.
        /// Caller have to ask for it each time user call area creating
        /// and should not have such information permanently.
        /// </summary>
        
        bool ShowDialog { get; set; }

        /// <summary>
        /// Parameters set to be stored with the object of area.
        /// </summary>

        IFogPartialRowBuffer CustomValues { get; set; }
        /// <summary>
        /// Parent row, connections and extra parameters are stored with the new area.
        /// </summary>
        IFogRow ParentRow { get; set; }
        IFogRunoffAreaAssignment Connections { get; set; }
        ISimpleParametersDictionary OtherParameters { get; set; }
    }
}
