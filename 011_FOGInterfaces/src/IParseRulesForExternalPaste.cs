namespace FOG.Interfaces
{
    /// <summary>
    /// Rules reading the parts of a pasted text row into a table point.
    /// </summary>
    public interface IParseRulesForExternalPaste
    {
        bool TryUpdateRowWithParsedValues(IFogTableBasedSpecialItem specialObject, IFogSpecialTablePoint point, string[] rowComponentsAsString);
    }
}
