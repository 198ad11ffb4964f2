namespace FOG.Interfaces
{
    /// <summary>
    /// Layout of row data; the explicit values may be stored, so keep them fixed.
    /// </summary>
    public enum RowDataRepresentationMode : short
    {
        Horizontal = 0,
        Vertical = 1,
        TwoSideVertical = 2,
        // other spellings the callers use
        Summary = Horizontal,
        Normal = Horizontal,
        Raw = Horizontal,
        SingleValue = Horizontal,
        // modes of the HystemExtran profile tables (their layout draws the upright rows, two values at a manhole's line, as DoubleData)
        DoubleData = Vertical,
        ModuloArithmeticDoubleData = 4,
        VerticalMultiLine = 5,
        CaptionAndUnitInOneColumn = 6,
        CaptionInOneAndUnitInOtherColumn = 7,
        UnitsInSeparateColumns = 8,
    }
}
