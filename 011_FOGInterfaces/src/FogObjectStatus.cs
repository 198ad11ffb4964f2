namespace FOG.Interfaces
{
    /// <summary>
    /// Tracks an object's lifecycle. None is the default.
    /// </summary>
    public enum FogObjectStatus : int
    {
        None = 0,
        New = 1,
        Existent = 2,
        Deleted = 3,
        // other spellings the callers use
        Default = None,
        NonDataStoreResident = New,
        Cached = Existent,
        OK = Existent,
        Active = Existent,
        DataStoreResident = Existent,
        FOG_STATUS_EXISTING = Existent,
        fogVisible = Existent,
        ToDelete = Deleted,
        PendingDelete = Deleted,
        Dummy = Deleted,
        Void = Deleted,
        // names whose meaning the callers leave open: members of their own
        Modified = 4,
        fogHidden = 5,
        // spellings of the EPANET project type (objects not yet stored)
        Proposed = New,
        TEMPORARY = New,
    }
}
