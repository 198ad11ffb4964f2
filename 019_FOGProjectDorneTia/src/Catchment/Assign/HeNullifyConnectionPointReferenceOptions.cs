/*
 * Flags for the nullify methods. With OverrideLocked true, locked connection point references are
 * cleared as well.
 */
namespace FOG.Project.DorneTia.Catchment.Assign
{
    public class HeNullifyConnectionPointReferenceOptions : IHeNullifyConnectionPointReferenceOptions
    {
        public bool OverrideLocked { get; set; }
        
        public bool OnlySelectedAreas { get; set; }
    }
}
