namespace FOG.Interfaces
{
    /// <summary>
    /// Helper interface: "mass oid editing" in order to commit new rows
    /// </summary>
    public interface IFogRowOidEditing
    {
        /// <summary>
        /// Sets the object id after a new row is committed in bulk.
        /// </summary>
        void AssignOid(int oid);
    }
}
