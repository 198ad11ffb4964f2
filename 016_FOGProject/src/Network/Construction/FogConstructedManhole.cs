/*
 * Plain holder pairing a manhole id with its levels.
 */
namespace FOG.Project.Network.Construction
{
    public class FogConstructedManhole
    {
        public string Id { get; set; }

        public ILevelInManhole Levels { get; set; }
    }
}
