/*
 * Holds three independent flags for cutting a project, each false until set.
 */
namespace FOG.Interfaces
{
    public sealed class CutProjectOptions
    {
        public bool IncludeCatchments { get; set; }
        public bool IncludeStructures { get; set; }
        public bool IncludeConnectionPoints { get; set; }
    }
}
