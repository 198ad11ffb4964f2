/*
 * FogDbSet adds nothing to FogDataLayerSet; its shorter constructor supplies an
 * ExternalDataLayerTableInitializer when no initializer is given.
 */
using FOG.Interfaces;
using FOG.Project.Structure.Core;

namespace FOG.Project.Structure
{
  public class FogDbSet : FogDataLayerSet
  {
    public FogDbSet(FogDbSetDefinitionContext elementDefinitionContext, IFogDbContext structure)
      : this(elementDefinitionContext, structure, new ExternalDataLayerTableInitializer())
    {
    }

    public FogDbSet(FogDbSetDefinitionContext elementDefinitionContext, IFogDbContext structure,
                           IFogDataLayerInitializer initializer)
      : base(elementDefinitionContext, structure, initializer)
    {
    }
  }
}
