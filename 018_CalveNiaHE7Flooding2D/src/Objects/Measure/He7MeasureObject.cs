using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.Objects;
using CalveNia.HE7Flooding2D.Structure;

namespace CalveNia.HE7Flooding2D.Objects.Measure
{
    /// <summary>
    /// Represents an element in structure.
    /// </summary>
    internal class He7MeasureObject : FogObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="He7MeasureObject"/>.
        /// </summary>
        /// <param name="parentGroup">The parent group of the updated object.</param>
        /// <param name="feature">The object feature.</param>
        /// <param name="objectGroup">Object group.</param>
        /// <param name="project">Object project.</param>
        public He7MeasureObject(string parentGroup, IFeature feature, IFogObjectGroup objectGroup,
            ICalveNia project)
            : base(parentGroup, feature, objectGroup, project)
        {
            // These property names must match the fields bound in He7MeasureControl, otherwise
            // values are not shown or saved.
            AddProperty(new InternalProperty(Flooding2DStructureConstants.Measures.NAME, FogObjectPropertyType.StringType));
            AddProperty(new InternalProperty(Flooding2DStructureConstants.Measures.ELEVATION_CHANGE, FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(Flooding2DStructureConstants.Measures.IS_ABSOLUTE, FogObjectPropertyType.BoolType));

            // Runs after all properties are added, so every one of them has its null replaced.
            InitReplacingNulls();
        }

        /// <summary>
        /// Creates a control to represent the structure object in structure editor.
        /// </summary>
        /// <returns>A control to represent the structure object in structure editor.</returns>
        protected override IFogObjectControl InstantiateControl()
        {
            // Passes this object, so the control keeps the name and find fields enabled.
            return new He7MeasureControl(this, Group.GroupName, Group.GroupFactory);
        }

        /// <summary>
        /// additionalValues is ignored; every property goes only through the structure's
        /// live-warning validators.
        /// </summary>
        public override IFogValidationResult ValidateValue(string propertyName, object value, IFOGValuesDictionary additionalValues)
        {
            return base.Structure.Validators.ValidateForLiveWarning(this, propertyName, value);
        }
    }
}
