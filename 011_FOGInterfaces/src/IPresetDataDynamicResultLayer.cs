/*
 * Adds result values per feature ID, either as a dictionary keyed by time step or as one value for
 * all time steps.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
	public interface IPresetDataDynamicResultLayer
	{
		/// <summary>
		/// The keyed overloads pair int time steps with float or string values, and long time steps
		/// with float or object values.
		/// </summary>
		void AddFeatureResults(string id, IDictionary<int, float> valuesByTimeStep);

		void AddFeatureResults(string id, IDictionary<long, float> valuesByTimeStep);

		void AddFeatureResults(string id, IDictionary<int, string> valuesByTimeStep);

		void AddFeatureResults(string id, IDictionary<long, object> valuesByTimeStep);

		/// <summary>
		/// The single-value overloads accept an object, a float or a string.
		/// </summary>
		void AddFeatureResults(string id, object valueForAllTimeSteps);

		void AddFeatureResults(string id, float valueForAllTimeSteps);

		void AddFeatureResults(string id, string valueForAllTimeSteps);
	}
}
