/*
 * Creates a value converter chosen by a type name given as a string.
 */
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    public interface IFogValueConverterFactory
    {
        IFogValueConverter CreateConverter(string typeAsString);
    }
}
