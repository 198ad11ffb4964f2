namespace FOG.Project.ProjectManagement.Update {

    /// <summary>
    /// Severity stored as short; higher value means more severe.
    /// </summary>
    public enum EventType : short {

        Info        = 1,

        Warning     = 2,

        Critical    = 3
    }
}
