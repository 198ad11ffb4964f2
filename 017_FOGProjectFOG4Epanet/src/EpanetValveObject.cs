/*
 * Models a valve that extends a pipe record. Its secondary key VALVE_ID is linked to the pipe's
 * PIPE_ID, and it adds comment, status and data-origin fields. Both constructors register the same
 * properties, and unlike the tank, neither copies any value from the parent. The valve reports
 * that it has no own control, and InstantiateControl returns null.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.Objects;

namespace FOG.Project.FOG4Epanet
{
    internal sealed class EpanetValveObject : FogObject
    {
        public EpanetValveObject(string parentGroup,
            IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
            : base(parentGroup, feature, objectGroup, project)
        {
            Initialize();
        }

        public EpanetValveObject(IFogObject parentObject,
            IFogObjectGroup objectGroup, ICalveNia project)
            : base(parentObject, objectGroup, project)
        {
            Initialize();
        }

        /// <summary>
        /// STATUS and DATA_ORIGIN_SOURCE are LOOKUP properties. InitReplacingNulls runs after all
        /// four properties have been added, the same order the tank uses.
        /// </summary>
        private void Initialize()
        {
            // VALVE_ID is linked to PIPE_ID of the pipe element, matching the association that the
            // valve group registers.
            this.AddProperty(new SecondaryKeyProperty(
                EpanetStructureConstants.Valves.VALVE_ID,
                FogObjectPropertyType.TEXT,
                new ExternalPropertyLink(
                    StructureConstants.Pipes.ELEMENT_NAME,
                    StructureConstants.Pipes.PIPE_ID)));
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Valves.COMMENT,
                FogObjectPropertyType.TEXT));
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Valves.STATUS,
                FogObjectPropertyType.LOOKUP));
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Valves.DATA_ORIGIN_SOURCE,
                FogObjectPropertyType.LOOKUP));
            InitReplacingNulls();
        }

        /// <summary>
        /// Returns false to match InstantiateControl, which returns null.
        /// </summary>
        public override bool HasOwnControl
        {
            get
            {
                return false;
            }
        }

        protected override IFogObjectControl InstantiateControl()
        {
            return null;
        }
    }
}
