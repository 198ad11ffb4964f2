/*
 * Describes where a manhole should go, as an ArcGIS point held by an abstract base class. Three
 * subclasses differ only in the extra data they carry: a brand-new manhole adds nothing, a
 * reference to a new manhole adds a collection index, and a reference to an existing manhole adds
 * a feature OID and ID.
 */
using FOG.Interfaces;

namespace FOG.Extension.Network
{
    public abstract class ManholeToCreate : IManholeToCreate, IManholeToCreateEdit
    {
        /// <summary>
        /// Only subclasses can call this, and it keeps the point reference it is given.
        /// </summary>
        protected ManholeToCreate(ESRI.ArcGIS.Geometry.IPoint location)
        {
            Location = location;
        }

        public ESRI.ArcGIS.Geometry.IPoint Location { get; set; }
    }

    // For brand new manholes.
    public class NewManholeToCreate : ManholeToCreate, INewManholeToCreate
    {
        public NewManholeToCreate(ESRI.ArcGIS.Geometry.IPoint location) : base(location) { }
    }

    // For references to new manholes.
    public class ManholeToCreateReference : ManholeToCreate, IManholeToCreateReference
    {
        public ManholeToCreateReference(ESRI.ArcGIS.Geometry.IPoint location) : base(location)
        {
            // CollectionIndex starts at -1 rather than the int default of 0, and it stays -1 until
            // a caller assigns it.
            CollectionIndex = -1;
        }

        public int CollectionIndex { get; set; }

    }

    // For references to existing manholes.
    public class ExistingManholeReference : ManholeToCreate, IExistingManholeReference
    {
        public ExistingManholeReference(ESRI.ArcGIS.Geometry.IPoint location) : base(location) { }

        /// <summary>
        /// The constructor leaves FeatureOid at 0 and FeatureId at null until callers set them.
        /// </summary>
        public int FeatureOid { get; set; }

        public string FeatureId { get; set; }

    }
}
