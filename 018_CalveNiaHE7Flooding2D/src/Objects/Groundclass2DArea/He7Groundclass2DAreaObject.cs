using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project;
using CalveNia.HE7Flooding2D.Structure;
using CalveNia.HE7Flooding2D.Objects.GroundclassArea2D;

namespace CalveNia.HE7Flooding2D.Objects.Groundclass2DArea {
    /// <summary>
    /// Read only the objects, currently keeping virtual area ID
    /// Custom class created because groundclass 2D areas have this additional attribute
    /// </summary>
    /// <remarks>
    /// Splitting objects will require this, until there is a rework on geometry update operation</remarks>
    internal class He7Groundclass2DAreaObject : FogObject {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentGroup">Name of parent group</param>
        /// <param name="feature">feature that is part of this object</param>
        /// <param name="objectGroup">group that owns this object</param>
        /// <param name="project">Calvenia this object is a part of</param>
        public He7Groundclass2DAreaObject(string parentGroup, IFeature feature,
                    IFogObjectGroup objectGroup, ICalveNia project)
            : base(parentGroup, feature, objectGroup, project) {
                // The ground class is looked up in the Groundclasses element, not in SegmentClass
                // as for the line and building objects.
                AddProperty(new InternalProperty(Flooding2DStructureConstants.GroundclassAreas.GROUND_CLASS,
                    FogObjectPropertyType.IntegerLookup) {
                        LookupTable = new PropertyLookupTable(Flooding2DStructureConstants.Groundclasses.ELEMENT_NAME, 
                            Flooding2DStructureConstants.Groundclasses.ID)
                    });

            // Areas are identified by feature OID.
            m_usesOidAsId = true;
            // Must follow all AddProperty calls so the ground class null is replaced.
            InitReplacingNulls();
        }

        protected override IFogObjectControl InstantiateControl() {
            // Uses He7Groundclass2DAreaControl from the GroundclassArea2D namespace, which is
            // spelled differently from this one.
            return new He7Groundclass2DAreaControl(this, Group.GroupName, Group.GroupFactory);
        }


        public override IFogValidationResult ValidateValue(string propertyName, object value, IFOGValuesDictionary additionalValues) {
            // Only live warnings are returned; additionalValues is ignored.
            return Structure.Validators.ValidateForLiveWarning(this, propertyName, value);
        }
    }
}
