/*
 * Combines the layer, object and any-scope validation definition contracts into one type and adds
 * a mutable list of validators.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
  public interface IFogValidationDefinition : IFogLayerValidationDefinition, IFogObjectValidationDefinition, IFogAnyValidationDefinition
  {
    IList<IFogValidator> Validators { get; }
  }
}
