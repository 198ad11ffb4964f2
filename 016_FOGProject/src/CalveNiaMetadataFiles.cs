/*
 * Defines the names of two metadata files as constants, so every caller spells them the same way.
 */
using FOG.Common;

namespace FOG.Project
{
    public static class CalveNiaMetadataFiles
    {
        public const string DISTANCE_PRJ_FILE_NAME = "distance.prj";
        public const string MAP_PRJ_FILE_NAME = "map.prj";
    }
}
