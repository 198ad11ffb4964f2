/*
 * Defines validation of one layer: its name, whether error-layer construction is configurable and
 * whether it is on, and a list of layer validators. The second interface adds a read-only recreate
 * flag and a title.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGLayerValidationDefinition.
  /// </summary>
  public interface IFogLayerValidationDefinition : IFogAnyValidationDefinition
	{
		string LayerName { get; set; }

		bool IsErrorLayerConstructionConfigurable { get; set; }

    bool IsErrorLayerConstructionOn { get; set; }
    
    IList<IFogLayerValidator> Validators { get; }
	}

  /// <summary>
  /// Summary description for IFOGLayerValidationDefinition2.
  /// </summary>
  public interface IFogLayerValidationDefinition2 : IFogLayerValidationDefinition
  {
    bool IsLayerRequiringRecreate { get; }
    string Title { get; }
  }
}
