namespace FOG.Project.Structure
{
    /// <summary>
    /// Gives the structure description of a project type.
    /// </summary>
    public interface IFogStructureFactory
    {
        StructureDescription CreateStuctureDescription();
    }
}
