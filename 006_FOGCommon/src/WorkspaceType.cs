namespace FOG.Common
{
    /// <summary>
    /// The kind of workspace GdbUtils opens or creates.
    /// </summary>
    public enum WorkspaceType
    {
        /// <summary>A file geodatabase.</summary>
        FileBased,

        /// <summary>An in-memory workspace.</summary>
        InMemory,

        /// <summary>Alias of FileBased, as some callers name it.</summary>
        Geodatabase = FileBased,
        FileGeodatabase = FileBased,
        FileGDB = FileBased,
        Gdb = FileBased,
        Personal = FileBased,
        Project = FileBased,
        FileSystemWorkspace = FileBased,
        FileSystem = FileBased,
        FileGdbWorkspace = FileBased,
        GdbWorkspace = FileBased,
    }
}
