namespace FOG.Project.ProjectManagement
{
    /// <summary>
    /// Which project the logon opens: one from the project list, one from the workspace, the most
    /// recent one, or a new one.
    /// </summary>
    public enum CalveNiaOpeningOnLogonWay
    {
        FromProjectList,
        FromWorkspace,
        Recent,
        CreateNew
    }
}
