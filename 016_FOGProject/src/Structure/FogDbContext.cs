/*
 * Builds the database context for a FOG project from a FogDbContextDefinition that is validated on
 * construction. Init turns the definition's schema into a structure description once and hands it
 * to the base class, which creates the data layer sets. Each set is made through
 * CreateElementByDescription as a FogDbSet that shares this context's initializer. The workspace
 * is either opened from the definition's path or set directly from outside.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.Structure.Core;

namespace FOG.Project.Structure
{
  public class FogDbContext : FogDataLayerContext<IFogDataLayerSet>
  {
    private readonly IFogDataLayerInitializer m_initializer;

    public FogDbContext(FogDbContextDefinition contextDefinition)
      : this(contextDefinition, new ExternalDataLayerTableInitializer())
    {
    }

    public FogDbContext(FogDbContextDefinition contextDefinition, IFogDataLayerInitializer initializer)
    {
      if (contextDefinition == null) {
        throw new System.ArgumentNullException("contextDefinition");
      }

      if (initializer == null) {
        throw new System.ArgumentNullException("initializer");
      }

      m_initializer = initializer;

      // Validation runs before the definition is stored, so an incomplete definition throws
      // InvalidOperationException and no context is built.
      contextDefinition.Validate();
      this.ContextDefinition = contextDefinition;
    }

    private IDatabaseStructureDefinition StructureDescription { get; set; }

    protected FogDbContextDefinition ContextDefinition { get; private set; }

    public override void Init()
    {
      InitializeStructureIfNecessary();
      CreateStructureByDescription();
    }

    private void CreateStructureByDescription()
    {
      CreateStructureByDescription(StructureDescription);
    }

    public override void OpenDatabaseWorkspace()
    {
      this.Workspace = OpenWorkspaceFromDatabase(ContextDefinition.Path);
    }

    public void SetDatabaseWorkspace(IWorkspace workspace)
    {
      this.Workspace = workspace;
    }

    /// <summary>
    /// The description is built only on the first Init; later calls reuse it.
    /// </summary>
    private void InitializeStructureIfNecessary()
    {
      if (StructureDescription == null) {
        StructureDescription = ContextDefinition.SchemaDefinition.CreateStructureDefinition();
      }
    }

    protected override IFogDataLayerSet CreateElementByDescription(FogDbSetDefinitionContext elementDefinitionContext)
    {
      return new FogDbSet(elementDefinitionContext, this, m_initializer);
    }
  }
}
