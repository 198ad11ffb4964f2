/*
 * Defines a hydrant object on top of FogObject and the typed properties it carries. The two
 * constructors cover two cases: an object backed by an existing geodatabase feature, and a new
 * object created under a parent object. Both run Initialize, which registers the same property
 * list. Only the parent-object path then sets EMITTER_COEFF to 10.5, so feature-backed objects
 * keep whatever Initialize leaves there. The object supplies no editing control of its own.
 */
using System;
using System.Windows.Forms;

namespace FOG.Project.FOG4Epanet
{
    internal sealed class FOGEpanetHydrantObject : FogObject
    {
        public FOGEpanetHydrantObject(string parentGroup, ESRI.ArcGIS.Geodatabase.IFeature feature, FOG.Interfaces.IFogObjectGroup objectGroup,
            FOG.Interfaces.ICalveNia project)
            :
            base(parentGroup, feature, objectGroup, project)
        {
            // Properties have to be registered here first, since the base class only knows the
            // properties added through AddProperty.
            Initialize();
        }
        public FOGEpanetHydrantObject(FOG.Interfaces.IFogObject parentObject, FOG.Interfaces.IFogObjectGroup objectGroup,
            FOG.Interfaces.ICalveNia project)
            :
            base(parentObject, objectGroup, project)
        {
            Initialize();
            // This must follow Initialize, because the EMITTER_COEFF property has to exist before
            // a value is set on it; the feature-based constructor skips this default.
            SetValue(EpanetStructureConstants.Hydrants.EMITTER_COEFF, 10.5);
        }

        private void Initialize()
        {
            AddProperty(new InternalProperty(EpanetStructureConstants.Hydrants.HYDRANT_ID,
                FOG.Interfaces.FogObjectPropertyType.String));
            AddProperty(new InternalProperty(EpanetStructureConstants.Hydrants.COMMENT,
                FOG.Interfaces.FogObjectPropertyType.String));
            AddProperty(new InternalProperty(EpanetStructureConstants.Hydrants.STATUS,
                FOG.Interfaces.FogObjectPropertyType.Int));
            AddProperty(new InternalProperty(EpanetStructureConstants.Hydrants.TYPE,
                FOG.Interfaces.FogObjectPropertyType.EnumStrings));
            AddProperty(new InternalProperty(EpanetStructureConstants.Hydrants.EMITTER_COEFF,
                FOG.Interfaces.FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(EpanetStructureConstants.Hydrants.FIRE_FLOW,
                FOG.Interfaces.FogObjectPropertyType.Double));

            // PATTERN_ID is built separately because it needs a PropertyLookupTable, which ties
            // its values to the time-series element's ELEMENT_NAME and TIME_SERIES_ID.
            InternalProperty ip = new InternalProperty(EpanetStructureConstants.Hydrants.PATTERN_ID,
                FOG.Interfaces.FogObjectPropertyType.LookupTable);
            ip.LookupTable = 
                new PropertyLookupTable(FOG.Interfaces.StructureConstants.TimeSeries.ELEMENT_NAME, FOG.Interfaces.StructureConstants.TimeSeries.TIME_SERIES_ID);

            AddProperty(ip);

            AddProperty(new InternalProperty(EpanetStructureConstants.Hydrants.LOSS_COEFF,
                FOG.Interfaces.FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(EpanetStructureConstants.Hydrants.PIPE_LENGTH,
                FOG.Interfaces.FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(EpanetStructureConstants.Hydrants.PIPE_DIAMETER,
                FOG.Interfaces.FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(EpanetStructureConstants.Hydrants.PIPE_ROUGHNESS,
                FOG.Interfaces.FogObjectPropertyType.Double));

            // Called only after the last AddProperty, so it covers every property registered
            // above.
            InitReplacingNulls();
        }
        
        /// <summary>
        /// Returning false goes together with InstantiateControl returning null: the hydrant has no
        /// control of its own.
        /// </summary>
        public override bool HasOwnControl
        {
            get { return false; }
        }
        protected override FOG.Interfaces.IFogObjectControl InstantiateControl()
        {
            return null;
        }
    }
}
