/*
 * Holds two string constants for group editing, kept in one place so the spelling is shared.
 */
namespace FOG.Project.Objects.GroupEditing
{
    public static class FogGroupEditingParamaters
    {
        public const string FROM_SELECTION = "FromSelection";
        public const string USED           = "Used";
    }
}
