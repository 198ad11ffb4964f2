/*
 * Holds one manhole's id and X/Y coordinates, with flags for its basin and outlet before and after
 * import and for whether it was added or updated; the two nullable flags stay null until set, so
 * an unset value can be told apart from false.
 */
namespace FOG.Project.DataTransfer
{
    public class ImportManholeInfo
    {
        public ImportManholeInfo(string id, double x, double y)
        {
            ID = id;
            X = x;
            Y = y;
        }

        public string ID { get; set; }

        public double X { get; set; }

        public double Y { get; set; }

        public bool HasBasinBefore { get; set; }

        public bool ShouldHasBasin { get; set; }

        public bool HasOutletBefore { get; set; }

        public bool ShouldHasOutlet { get; set; }

        public bool? HasImportedBasin { get; set; }

        public bool? HasImportedOutlet { get; set; }

        public bool Added { get; set; }

        public bool Updated { get; set; }
    }
}
