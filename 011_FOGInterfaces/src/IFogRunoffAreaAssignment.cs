namespace FOG.Interfaces
{
    public interface IFogRunoffAreaAssignment
    {
        /// <summary>
        /// Id of the runoff area this assignment refers to.
        /// </summary>
        string AreaId { get; }
    }
}
