/*
 * Pairs an underlying object value with its display string.
 */
namespace FOG.Interfaces
{
    public interface IDisplayedValue
    {
        object Value { get; }
        string DisplayValue { get; }
    }
}
