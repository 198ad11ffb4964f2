/*
 * Declares internal setup steps for a structure, namely init, initializing a newly created
 * structure and update, plus a StructureDescription serializer that can also read a description
 * from a stream as a substructure.
 */
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Structure;
using FOG.Project.ProjectManagement;

namespace FOG.Project.Structure
{
    internal interface IFogStructureInitialize
    {
        void Init();
        void InitializeNewlyCreatedStructure();
        void Update();
    }

    public interface IFogStructureSerializer : IObjectSerializer<StructureDescription>
    {
        StructureDescription DeserializeAsSubstructure(System.IO.Stream serializationStream);
    }
}
