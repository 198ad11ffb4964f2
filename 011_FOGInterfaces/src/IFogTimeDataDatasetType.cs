namespace FOG.Interfaces
{
    public interface IFogTimeDataDatasetType
    {
        int NummericCode { get; }
        bool IsEditable { get; set; }
        IFogTimeSeriesFormat TableLayout { get; set; }
    }
}
