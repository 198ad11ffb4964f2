using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project;
using CalveNia.HE7Flooding2D.Structure;

namespace CalveNia.HE7Flooding2D.Objects.Building2D {
    /// <summary>
    /// Model of a building with FOG properties, editor control and actions to be taken when committing, deleting, ...
    /// </summary>
    internal class He7Building2DObject : FogObject {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentGroup">Name of parent group</param>
        /// <param name="feature">feature that is part of this object</param>
        /// <param name="objectGroup">group that owns this object</param>
        /// <param name="project">Calvenia this object is a part of</param>
        public He7Building2DObject(string parentGroup, IFeature feature,
                    IFogObjectGroup objectGroup, ICalveNia project)
            : base(parentGroup, feature, objectGroup, project) {
            
            // Buildings carry a segment class resolved against the same SegmentClass parameter
            // table that breaklines and boundaries use.
            AddProperty(new InternalProperty(Flooding2DStructureConstants.Buildings.SEGMENT_CLASS,
                FogObjectPropertyType.IntegerLookup){LookupTable = new PropertyLookupTable(Flooding2DStructureConstants.SegmentClass.ELEMENT_NAME,
                Flooding2DStructureConstants.SegmentClass.ID)});

            // The OID serves as the ID because buildings have no name property.
            m_usesOidAsId = true;
            // Must follow all AddProperty calls.
            InitReplacingNulls();
        }

        protected override IFogObjectControl InstantiateControl() {
            return new He7Building2DControl(this, Group.GroupName, Group.GroupFactory);
        }

        public override IFogValidationResult ValidateValue(string propertyName, object value, IFOGValuesDictionary additionalValues) {
            // Only live warnings are returned.
            return Structure.Validators.ValidateForLiveWarning(this, propertyName, value);
        }
    }
}
