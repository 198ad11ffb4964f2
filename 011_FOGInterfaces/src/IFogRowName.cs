namespace FOG.Interfaces
{
    /// <summary>
    /// Gives a preview representation of the database content - names, oids and messages may be gathered from rowName-instances
    /// </summary>
    public interface IFogRowName
    {
        /// <summary>
        /// Readable id, separate from the numeric OID.
        /// </summary>
        string ID { get; set; }
        int OID { get; set; }
        /// <summary>
        /// Element that owns the named row.
        /// </summary>
        IFogElement Element { get; }
    }
}
