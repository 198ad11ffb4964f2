using System.Collections.Generic;

namespace FOG.Interfaces
{
	/// <summary>
	/// Dynamic layer for a live link model.
	/// </summary>
	public interface ILiveLinkDynamicResultLayer
	{
		/// <summary>
		/// Values at time step
		/// </summary>
		IDictionary<string, object> TimeStepValues { get; set; }

		/// <summary>
		/// Values at time step - string number formatting
		/// </summary>
		IDictionary<string, string> TimeStepStringValues { get; set; }
		
		/// <summary>
		/// Values at time step - floating number formatting
		/// </summary>
		IDictionary<string, float> TimeStepNumericValues { get; set; }

		/// <summary>
		/// Sets the common hystogram for a model.
		/// </summary>
		/// <param name="values">Upper limits of value intervals.</param>
		/// <param name="frequencies">Frequencies of values in intervals.</param>
		void SetCommonHystogram(double[] values, long[] frequencies);

		/// <summary>
		/// Description of the layer's result values.
		/// </summary>
		IFOGDynamicResultLayerInfo LayerInfo { get; set; }
	}
}
