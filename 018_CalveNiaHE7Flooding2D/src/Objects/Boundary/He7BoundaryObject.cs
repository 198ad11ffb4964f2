using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project;
using CalveNia.HE7Flooding2D.Structure;
using FOGResource = CalveNia.HE7Flooding2D.Properties.Resources;

namespace CalveNia.HE7Flooding2D.Objects.Boundary {
    /// <summary>
    /// Boundary object
    /// </summary>
    internal sealed class He7BoundaryObject : FogObject {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentGroup">Name of parent group</param>
        /// <param name="feature">feature that is part of this object</param>
        /// <param name="objectGroup">group that owns this object</param>
        /// <param name="project">Calvenia this object is a part of</param>
        public He7BoundaryObject(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
            : base(parentGroup, feature, objectGroup, project) {
            // NAME is the editable string ID of a boundary, and the control binds both its text
            // box and its find button to it.
            AddProperty(new InternalProperty(Flooding2DStructureConstants.Boundaries.NAME,
                FogObjectPropertyType.String));
            // The stored value is a SegmentClass ID, and the lookup resolves it against the
            // segment class parameter table.
            AddProperty(new InternalProperty(Flooding2DStructureConstants.Boundaries.SEGMENT_CLASS,
                FogObjectPropertyType.IntegerLookup){LookupTable = new PropertyLookupTable(Flooding2DStructureConstants.SegmentClass.ELEMENT_NAME,
                Flooding2DStructureConstants.SegmentClass.ID)});
            // Comes after every AddProperty call, so null field values are replaced for all
            // declared properties.
            InitReplacingNulls();
        }

        /// <summary>
        /// Instantiate control for this object type
        /// </summary>
        /// <returns>Control instance</returns>
        protected override IFogObjectControl InstantiateControl() {
            // Passes the owning group's name and factory, so the control can bind to this element
            // and reach the project.
            return new He7BoundaryControl(this, Group.GroupName, Group.GroupFactory);
        }
            public override IFogValidationResult ValidateValue(string propertyName, object value, IFOGValuesDictionary additionalValues) {
            // Returns a live warning result; additionalValues is not used.
            return Structure.Validators.ValidateForLiveWarning(this, propertyName, value);
        }

        public override void SetValueNoValidation(string propertyName, object value) {
            base.SetValueNoValidation(propertyName, value);
        }
    }
}
