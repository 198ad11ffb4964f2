/*
 * Declares the pump calls for group conversion and for a temporary system curve.
 */
namespace FOG.Project.FOG4Epanet 
{
    internal interface IEpanetPumpObject 
    {
        void ConvertTo(string groupName);

        void UpdateTemporarySystemCurve();

        void DeleteTemporarySystemCurve();
    }
}
