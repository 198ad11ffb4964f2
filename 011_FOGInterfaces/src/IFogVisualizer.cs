/*
 * Presents validation results, either a whole list at once or one result at a time.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
	public interface IFogVisualizer
	{
		void VisualizeValidationResults(IList<IFogValidationResult> validationResults);
        void VisualizeValidationResult(IFogValidationResult validationResult);
	}
}
