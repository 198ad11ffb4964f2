namespace FOG.Interfaces
{
    /// <summary>
    /// Special Objects list pairs of doubles (longitudinal water levels e.g.)
    /// </summary> 
    public interface IFogTableBasedSpecialObject : IFogVisualSpecialObject
    {      
        /// <summary>
        /// Table of value pairs for this object.
        /// </summary>
        IAbstractTableValues TableValues { get; }
    }
}
