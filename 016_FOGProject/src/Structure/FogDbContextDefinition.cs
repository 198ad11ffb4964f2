/*
 * Describes where a FOG database lives and which schema it has, and supplies that schema as a
 * structure definition. FogDbContextDefinition carries the path, the schema source and a spatial
 * reference id. Its schema is a FogDatabaseSchemaDefinition in one of two forms: one asks a
 * FogStructureFactory on each request, the other returns a structure definition it was given.
 * Factories deserialize structure descriptions from manifest resources with the XML or binary
 * serializers, and FogDbContextDefinitionFactory keeps the first substructure it reads.
 */
using System;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Structure.Core;

namespace FOG.Project.Structure
{
  public class FogDbContextDefinition
  {
    public FogDbContextDefinition()
    {
      // Starting at -1 makes Validate reject a definition whose spatial reference id was never
      // set; zero and above pass.
      SpatialReferenceId = -1;
    }

    public string Path { get; set; }
    public FogDatabaseSchemaDefinition SchemaDefinition { get; set; }
    public int SpatialReferenceId { get; set; }

    /// <summary>
    /// Checks run in the order path, schema, spatial reference id, so only the first missing value
    /// is reported.
    /// </summary>
    public void Validate()
    {
      if (string.IsNullOrEmpty(Path)) {
        throw new InvalidOperationException("Path is not specified");
      }

      if (SchemaDefinition == null) {
        throw new InvalidOperationException("SchemaDefinition is not specified");
      }

      if (SpatialReferenceId < 0) {
        throw new InvalidOperationException("SpatialReferenceId is not specified");
      }
    }
  }

  public abstract class FogDatabaseSchemaDefinition
  {
    protected FogDatabaseSchemaDefinition()
    {
    }

    public abstract IDatabaseStructureDefinition CreateStructureDefinition();
  }

  public class FogDatabaseSchemaDefinitionViaFactory : FogDatabaseSchemaDefinition
  {
    public FogDatabaseSchemaDefinitionViaFactory(FogStructureFactory factory)
    {
      if (factory == null) {
        throw new ArgumentNullException("factory");
      }

      Factory = factory;
    }

    public FogStructureFactory Factory { get; private set; }

    /// <summary>
    /// Calls the factory on every request; whether the result is reused depends on the factory.
    /// </summary>
    public override IDatabaseStructureDefinition CreateStructureDefinition()
    {
      return Factory.CreateStuctureDescription();
    }
  }

  public class FogDatabaseSchemaDefinitionViaStructureDefinition : FogDatabaseSchemaDefinition
  {
    public FogDatabaseSchemaDefinitionViaStructureDefinition(IDatabaseStructureDefinition databaseStructureDefinition)
    {
      if (databaseStructureDefinition == null) {
        throw new ArgumentNullException("databaseStructureDefinition");
      }

      StructureDefinition = databaseStructureDefinition;
    }

    public IDatabaseStructureDefinition StructureDefinition { get; private set; }

    /// <summary>
    /// Returns the same instance on every call.
    /// </summary>
    public override IDatabaseStructureDefinition CreateStructureDefinition()
    {
      return StructureDefinition;
    }
  }

  public abstract class FogStructureFactory : IFogStructureFactory
  {
    protected FogStructureFactory()
    {
    }

    public abstract StructureDescription CreateStuctureDescription();

    protected StructureDescription DeserializeStructureDescription(string resourcePath,
                                                                          System.Reflection.Assembly assembly)
    {
      // GetManifestResourceStream returns null when the assembly has no resource of this name, and
      // that null is passed on to the serializer.
      var stream = assembly.GetManifestResourceStream(resourcePath);
      return DeserializeStructureDescription(stream);
    }

    protected StructureDescription DeserializeStructureDescription(System.IO.Stream resourceFileStream)
    {
      IFogStructureSerializer serializer = new StructureUsualXmlSerializer();
      return serializer.Deserialize(resourceFileStream);
    }

    protected StructureDescription DeserializeSubstructureDescription(string resourcePath,
                                                                             System.Reflection.Assembly assembly)
    {
      var stream = assembly.GetManifestResourceStream(resourcePath);
      IFogStructureSerializer serializer = new StructureUsualXmlSerializer();
      return serializer.DeserializeAsSubstructure(stream);
    }

    protected StructureDescription DeserializeBinaryStructureDescription(string resourcePath,
                                                                                System.Reflection.Assembly assembly)
    {
      var stream = assembly.GetManifestResourceStream(resourcePath);
      var serializer = new StructureBinarySerializer();
      return serializer.Deserialize(stream);
    }
  }

  public sealed class FogDbContextDefinitionFactory : FogStructureFactory
  {
    private readonly System.Reflection.Assembly m_assembly;
    private readonly string m_resource;

    public FogDbContextDefinitionFactory(System.Reflection.Assembly assembly, string resource)
    {
      if (assembly == null) {
        throw new System.ArgumentNullException("assembly");
      }

      // Only null is rejected here; an empty resource name passes this check.
      if (resource == null) {
        throw new ArgumentNullException("resource");
      }

      m_assembly = assembly;
      m_resource = resource;
    }

    /// <summary>
    /// Stays null until CreateStuctureDescription first runs, then holds the description it read.
    /// </summary>
    private StructureDescription m_structureDescription = null;

    /// <summary>
    /// The resource is read as a substructure only once, so later calls return the same object
    /// without touching the assembly again.
    /// </summary>
    public override StructureDescription CreateStuctureDescription()
    {
      if (m_structureDescription == null) {
        m_structureDescription = DeserializeSubstructureDescription(m_resource, m_assembly);
      }
      return m_structureDescription;
    }
  }
}
