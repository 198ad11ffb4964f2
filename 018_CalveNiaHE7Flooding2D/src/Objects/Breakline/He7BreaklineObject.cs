using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project;
using CalveNia.HE7Flooding2D.Structure;

namespace CalveNia.HE7Flooding2D.Objects.Breakline {
    /// <summary>
    /// Model of a breakline with FOG properties, editor control and actions to be taken when committing, deleting, ...
    /// </summary>
    internal class He7BreaklineObject : FogObject {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentGroup">Name of parent group</param>
        /// <param name="feature">feature that is part of this object</param>
        /// <param name="objectGroup">group that owns this object</param>
        /// <param name="project">Calvenia this object is a part of</param>
        public He7BreaklineObject(string parentGroup, IFeature feature,
                    IFogObjectGroup objectGroup, ICalveNia project)
            : base(parentGroup, feature, objectGroup, project) {
            
            // Segment classtype (necessary for dike lines)
            // 0 Normal
            // 1 Dike, main weir
            // 2 Obstacle ridge, transverse weir
            // 3 Quay, weir direction
            // 4 Both dike and obstacle, N-S (weir)
            // 5 Both dike and obstacle, W-E (weir)
            // 6 Sluice connection line
            AddProperty(new InternalProperty(Flooding2DStructureConstants.Breaklines.SEGMENT_CLASS,
                FogObjectPropertyType.IntegerLookup){LookupTable = new PropertyLookupTable(Flooding2DStructureConstants.SegmentClass.ELEMENT_NAME,
                Flooding2DStructureConstants.SegmentClass.ID)});

            // The feature OID serves as this object's ID because a breakline has no ID field of
            // its own.
            m_usesOidAsId = true;
            // Runs after all properties are declared, so their nulls get replaced.
            InitReplacingNulls();
        }

        protected override IFogObjectControl InstantiateControl() {
            // Passes this object so the control can show its OID.
            return new He7BreaklineControl(this, Group.GroupName, Group.GroupFactory);
        }


        public override IFogValidationResult ValidateValue(string propertyName, object value, IFOGValuesDictionary additionalValues) {
            // Only live warnings are returned; additionalValues is ignored.
            return Structure.Validators.ValidateForLiveWarning(this, propertyName, value);
        }
    }
}
