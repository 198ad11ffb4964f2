/*
 * Holds one pipe's id, end coordinates, length, from/to manhole ids and import status; Status
 * starts as ObjectImportStatus.None, and every other property keeps its type default until set, so
 * the coordinates and length start at 0.
 */
namespace FOG.Project.DataTransfer
{
    public class ImportPipeInfo
    {
        public ImportPipeInfo(string id)
        {           
            ID = id;
            Status = ObjectImportStatus.None;
        }

        public string ID { get; set; }

        public bool StructureWasImported { get; set; }
        
        public double StartX { get; set; }
        
        public double StartY { get; set; }
        
        public double EndX { get; set; }
        
        public double EndY { get; set; }
        
        public double Length { get; set; }

        public ObjectImportStatus Status { get; set; }

        public string FromId { get; set; }

        public string ToId { get; set; }
    }
}
