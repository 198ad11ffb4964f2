using System.Linq;
using FOG.Common.Utilities.Quick;
using FOG.Interfaces;

namespace FOG.Project.Network
{
	/// <summary>
	/// A validator of elements geometry
	/// </summary>
	public class FogElementGeometryValidator : IFogElementGeometryValidator
	{
		/// <summary>
		/// Validates a collection of elements
		/// </summary>
		/// <param name="elements">The network elements</param>
		/// <param name="progressBar">The progress bar</param>
		public void Validate(IFogElement[] elements, IFogProgressBar progressBar)
		{
			// Elements are reduced to their feature classes, so a null element throws here.
			Validate(elements.Select(e => e.ESRIFeatureClass).ToArray(), progressBar);
		}

		/// <summary>
		/// Validates a collection of feature classes
		/// </summary>
		/// <param name="feaureClasses">A list of feature classes</param>
		/// <param name="progressBar">The progress bar</param>
		public void Validate(ESRI.ArcGIS.Geodatabase.IFeatureClass[] feaureClasses, IFogProgressBar progressBar)
		{
			var v = new FeatureClassGeometryValidator();
			v.Validate(feaureClasses, progressBar);
			// Cancellation is checked after the whole validation run.
			progressBar.ValidateCanceledOnce();
		}
	}
}
