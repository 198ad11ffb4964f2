namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Content types (import content flags) of the HystemExtran tables the import rules read:
    /// outlets come as tables, points or lines (the MDB rules' 11), subcatchments as tables.
    /// </summary>
    public enum HeSubcatchmentSpecialContent : short
    {
        Subcatchment = (short)ImportContentType.Table,
        Outlet = (short)(ImportContentType.Table | ImportContentType.Points | ImportContentType.Polylines)
    }
}
