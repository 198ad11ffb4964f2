namespace FOG.Common.Controls
{
    /// <summary>
    /// A numeric format with a number of decimal places.
    /// </summary>
    public interface IFogPrecisionAwareNumericControlFormat : IFogNumericControlFormat
    {
        int Precision { get; set; }
    }
}
