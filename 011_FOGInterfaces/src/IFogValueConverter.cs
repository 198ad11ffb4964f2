/*
 * Turns one untyped value into another through a single Convert call.
 */
namespace FOG.Interfaces
{
    public interface IFogValueConverter
    {
        object Convert(object sourceValue);
    }
}
