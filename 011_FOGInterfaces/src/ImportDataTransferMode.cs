/*
 * Four import transfer modes, plus alias names that reuse the values of those four.
 */
namespace FOG.Interfaces
{
    public enum ImportDataTransferMode
    {
        All,
        AddNew,
        UpdateExisting,
        Replace,
        // other spellings the callers use
        InsertOrUpdate = All,
        /// <summary>
        /// Each alias equals its target value. For example, Insert, Append and KeepNew are all
        /// AddNew (1), so equality tests and switches cannot tell them apart, and ToString may
        /// print any name that shares the value.
        /// </summary>
        InsertAndUpdate = All,
        Insert = AddNew,
        InsertOnly = AddNew,
        Append = AddNew,
        Concatenate = AddNew,
        Update = UpdateExisting,
        UpdateOnly = UpdateExisting,
        DropAndCreate = Replace,
        Rewrite = Replace,
        NewStructureReplacement = Replace,
        FullTransfer = Replace,
        KeepNew = AddNew,
        KeepOld = UpdateExisting,
        FogOnly = UpdateExisting,
    }    
}
