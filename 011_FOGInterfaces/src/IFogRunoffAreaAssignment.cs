namespace FOG.Interfaces
{
    public interface IFogRunoffAreaAssignment : IFogClone
    {
        /// <summary>
        /// Id of the runoff area this assignment refers to.
        /// </summary>
        string AreaId { get; }

        /// <summary>
        /// A copy of this assignment referring to another area.
        /// </summary>
        IFogRunoffAreaAssignment ChangeAreaId(string newAreaId);
    }
}
