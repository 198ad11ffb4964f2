namespace FOG.Project.ProjectManagement.Update {

    /// <summary>
    /// Severity stored as short; higher value means more severe.
    /// </summary>
    public enum EventType : short {

        Info        = 1,

        Warning     = 2,

        Critical    = 3,

        // other spellings the callers use (019's and 023's update tasks)
        Error       = Critical,

        Failed      = Critical
    }
}
