/*
 * Supplies the plugin's object groups to the host. Each call builds a new group for boundaries,
 * breaklines, 2D ground class areas, inlets, measures and 2D buildings, all sharing the given
 * project and factory.
 */
using System.Collections.Generic;
using FOG.Interfaces;
using CalveNia.HE7Flooding2D.Objects.Boundary;
using CalveNia.HE7Flooding2D.Objects.Breakline;
using CalveNia.HE7Flooding2D.Objects.Groundclass2DArea;
using CalveNia.HE7Flooding2D.Objects.Inlet;
using CalveNia.HE7Flooding2D.Objects.Measure;
using CalveNia.HE7Flooding2D.Objects.Building2D;

namespace CalveNia.HE7Flooding2D.Objects
{
    class ObjectGroupProvider : IObjectGroupProvider
    {

        public PluginMethodType MethodType
        {
            get { return PluginMethodType.ObjectGroupProvider; }
        }

        /// <summary>
        /// Returns six new group instances in a fixed order; nothing is cached, so repeated calls
        /// give distinct objects.
        /// </summary>
        public List<IFogObjectGroup> GetListObjectGroups(ICalveNia project, IFogObjectGroupFactory objectGroupFactory)
        {
            var objectGroups = new List<IFogObjectGroup>();

            var beg = new He7BoundaryObjectGroup(project, objectGroupFactory);
            objectGroups.Add(beg);
            var blg = new He7BreaklineObjectGroup(project, objectGroupFactory);
            objectGroups.Add(blg);

            var g2dg = new He7Groundclass2DAreaObjectGroup(project, objectGroupFactory);
            objectGroups.Add(g2dg);

            var ig = new He7InletObjectGroup(project, objectGroupFactory);
            objectGroups.Add(ig);

            var mg = new He7MeasureObjectGroup(project, objectGroupFactory);
            objectGroups.Add(mg);

            var blg2D = new He7Building2DObjectGroup(project, objectGroupFactory);
            objectGroups.Add(blg2D);

            return objectGroups;
        }
    }
}
