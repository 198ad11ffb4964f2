using System.Collections.Generic;

namespace FOG.Interfaces
{
	/// <summary>
	/// Strategy for generating new field 'ID' values.
	/// </summary>
  public interface IFogNewNameGenerationStrategy
  {
    /// <summary>
    /// Returns count free names with the given prefix for the element.
    /// </summary>
    IList<string> GetFreeNames(
      IFogElement fogElement, string prefix, int count);
  }
}
