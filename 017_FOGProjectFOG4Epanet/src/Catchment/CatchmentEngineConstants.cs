namespace FOG.Project.FOG4Epanet.Catchment
{
    /// <summary>
    /// Constants of the demand zone engine.
    /// </summary>
    internal static class CatchmentEngineConstants
    {
        /// <summary>
        /// Kinds of area the engine handles: a demand zone is an area drawn beforehand.
        /// </summary>
        internal enum CatchmentType
        {
            PreDefinedArea
        }
    }
}
