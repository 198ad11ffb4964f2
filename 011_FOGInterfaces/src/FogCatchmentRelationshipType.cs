/*
 * Catchment-to-connection-point cardinality, numbered 0 to 4, where 0 marks an unknown
 * relationship. The aliases map only onto the four known cases.
 */
namespace FOG.Interfaces
{
    /// <summary>
    /// Type of the Catchment relationship.
    /// </summary>
    public enum FogCatchmentRelationshipType : int
    {
        None = 0,             //unknown relationship
        OneCatchmentToOneConnectionPoint = 1,
        OneCatchmentToManyConnectionPoints = 2,
        ManyCatchmentsToOneConnectionPoint = 3,
        ManyCatchmentsToManyConnectionPoints = 4,
        // other spellings the callers use
        OneCatchmentToOneConnection = OneCatchmentToOneConnectionPoint,
        OneCatchmentToManyConnections = OneCatchmentToManyConnectionPoints,
        /// <summary>
        /// ToMultipleConsumingConnectionPoints equals OneCatchmentToManyConnectionPoints (2).
        /// </summary>
        ToMultipleConsumingConnectionPoints = OneCatchmentToManyConnectionPoints,
        ManyCatchmentsToOneConnection = ManyCatchmentsToOneConnectionPoint,
        ManyCatchmentsToManyConnections = ManyCatchmentsToManyConnectionPoints,
        /// <summary>
        /// OneOrManyToMany is ManyCatchmentsToManyConnectionPoints (4), so the two names cannot be
        /// told apart at run time.
        /// </summary>
        OneOrManyToMany = ManyCatchmentsToManyConnectionPoints,
    }
}
