using System;
using System.Linq;

using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.HystemExtran7;
using FOG.Project.HystemExtran7.ConnectionLines;
using FOG.Project.Objects;
using FOG.Project.SpecificObjects.Parameters;
using CalveNia.HE7Flooding2D.Structure;


namespace CalveNia.HE7Flooding2D.Objects.Inlet
{
    /// <summary>
    /// Object representing an inlet (point that catches surface runoff) - section from Wizard -module HE7 .
    /// </summary>
    class He7InletObject : FogObject
    {
        /// <summary>
        /// Initializes the state of the inlet object.
        /// </summary>
        /// <param name="parentGroup">Contains the name of the parent group.</param>
        /// <param name="feature">Contains <see cref="IFeature"/>  related to the ArcGIS <see cref="IObject"/> for the inlet.</param>
        /// <param name="objectGroup">Contains the group for the inlets, 2D Hydraulics (HE7Flooding2D).</param>
        /// <param name="project">Contains the current project, inlets are to be put in.</param>
        public He7InletObject(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project) 
            : base(parentGroup, feature, objectGroup, project)
        {    
            // The name property is the inlet's key in its group.
            AddProperty(new InternalProperty(Flooding2DStructureConstants.Inlets.NAME, FogObjectPropertyType.Text));
            // The manhole link is a secondary key that resolves against the manhole ID of the
            // manholes element.
            AddProperty(new SecondaryKeyProperty(Flooding2DStructureConstants.Inlets.MANHOLE_CONNECTION, FogObjectPropertyType.Text, FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME, FOG.Interfaces.StructureConstants.Manholes.MANHOLE_ID));
            AddProperty(new InternalProperty(Flooding2DStructureConstants.Inlets.SURFACE_AREA, FogObjectPropertyType.RealValue));
            AddProperty(new InternalProperty(Flooding2DStructureConstants.Inlets.Q_MAX_TO_SEWER, FogObjectPropertyType.RealValue));
            // The street value is looked up by the street name in the street element.
            AddProperty(new InternalProperty(Flooding2DStructureConstants.Inlets.STRASSE, FogObjectPropertyType.ParameterSet)
            {
                LookupTable = new PropertyLookupTable(He7StructureConstants.Streets.ELEMENT_NAME, He7StructureConstants.Streets.NAME)
            });

            // Runs after all properties are added, so null replacement covers every one of them.
            InitReplacingNulls();
        }

        /// <inheritdoc />
        protected override IFogObjectControl InstantiateControl()
        {
            return new He7InletControl(this, Group.GroupName, Group.GroupFactory);
        }

        /// <inheritdoc/>
        public override bool Store()
        {
            // The name is read before the base store, which may write a new name, so the old line
            // can still be found.
            string oldName = Row.GetRowValue<string>(Flooding2DStructureConstants.Inlets.NAME);
            bool rv = base.Store();
            // Connection lines are touched only when the store succeeded.
            if (rv)
            {
                var builder = new He7ConnectionLineBuilder(Structure);
                IFogElement sourceElement = Structure[Flooding2DStructureConstants.Inlets.ELEMENT_NAME];
                IFogElement targetElement = Structure[FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME];

                // Updates only this inlet's line to its manhole, using the old name to find the
                // existing line.
                builder.UpdateConnectingLineForSingleSource(
                        new He7ConnectionLineType
                        {
                            SourceElement = sourceElement,
                            TargetElement = targetElement,
                            SourceForeignKeys = { Flooding2DStructureConstants.Inlets.MANHOLE_CONNECTION }
                        }, 
                        ID, oldName); 
                // Redraws the connection layer so the changed line shows on the map.
                builder.RefreshConnectionLayer(m_appContext);
            }
            
            return rv;
        }

        /// <inheritdoc/>
        public override IFogValidationResult ValidateValue(string propertyName, object value, IFOGValuesDictionary additionalValues)
        {
            // Validation gives a live warning and ignores additionalValues.
            return Structure.Validators.ValidateForLiveWarning(this, propertyName, value);
        }
    }
}
