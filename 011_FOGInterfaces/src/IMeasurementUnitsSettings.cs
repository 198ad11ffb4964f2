/*
 * Gives long and short unit names per parameter name, and has a call to read the settings.
 */
namespace FOG.Interfaces
{
	public interface IMeasurementUnitsSettings
	{
		string GetLongUnitName(string parameterName);

		string GetShortUnitName(string parameterName);

		void ReadSettings();
	}
}
