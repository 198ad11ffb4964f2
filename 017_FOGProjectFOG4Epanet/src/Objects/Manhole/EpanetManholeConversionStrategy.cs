namespace FOG.Project.FOG4Epanet.Objects.Manhole
{
    using System;
    using FOG.Interfaces;

    /// <summary>
    /// Converter that allows to change types of point structures and related 
    /// </summary>
    public class EpanetManholeConversionStrategy
    {
        /// <summary>
        /// Gets or sets the source object for conversion - 
        /// it could be a manhole object or any associated structure
        /// Check SourceGroup for the group type.
        /// </summary>
        public IFogObject Source { get; set; }

        /// <summary>
        /// Gets or sets the name of the destination group name.
        /// </summary>
        public string TargetGroupName { get; set; }

        /// <summary>
        /// Gets or sets the source group
        /// </summary>
        private IFogObjectGroup SourceGroup { get; set; }

        /// <summary>
        /// Sets manhole object to default state before conversion.
        /// </summary>
        public void SavePreConversionState()
        {
            // The group is captured before any storage changes, since Convert and the lookups
            // below rely on it afterwards.
            this.SourceGroup = this.Source.Group;

            IFogObject manholeObject = this.GetManholeObject();

            // The type code and demand flag are set on the node to match the target group:
            // junction 1 with demand allowed, reservoir 2, tank 3, both without demand.
            if (this.TargetGroupName == StructureConstants.Manholes.ELEMENT_NAME)
            {
                manholeObject.SetValue(EpanetStructureConstants.Manholes.TYPE, (short)1);
                manholeObject.SetValue(EpanetStructureConstants.Manholes.DEMAND_ALLOWED, true);
            }
            else if (this.TargetGroupName == StructureConstants.Reservoirs.ELEMENT_NAME)
            {
                manholeObject.SetValue(EpanetStructureConstants.Manholes.TYPE, (short)2);
                manholeObject.SetValue(EpanetStructureConstants.Manholes.DEMAND_ALLOWED, false);
                // For a reservoir the elevation and its status are copied into the top level
                // fields.
                manholeObject.SetValue(StructureConstants.Manholes.TOP_LEVEL, manholeObject.GetValue(EpanetStructureConstants.Manholes.ELEVATION));
                manholeObject.SetValue(StructureConstants.Manholes.TOP_STATUS, manholeObject.GetValue(EpanetStructureConstants.Manholes.ELEVATION_STATUS));
            }
            else if (this.TargetGroupName == EpanetStructureConstants.Tanks.ELEMENT_NAME)
            {
                manholeObject.SetValue(EpanetStructureConstants.Manholes.TYPE, (short)3);
                manholeObject.SetValue(EpanetStructureConstants.Manholes.DEMAND_ALLOWED, false);
            }

            // The node is stored first; the source is stored separately only when it is a linked
            // record rather than the node itself.
            manholeObject.Group.StoreObject(manholeObject);
            if (this.Source != manholeObject)
            {
                this.SourceGroup.StoreObject(this.Source);
            }
        }

        /// <summary>
        /// Gets the manhole object.
        /// </summary>
        /// <returns>
        /// Either the source object (if the source object is the manhole itself) 
        /// or source's parent (if the source object is an associated object)
        /// </returns>
        private IFogObject GetManholeObject()
        {
            // A source from the node group is the node; any other source is a linked record whose
            // parent is the node.
            if (this.SourceGroup.GroupName == StructureConstants.Manholes.ELEMENT_NAME)
            {
                return this.Source;
            }

            return this.Source.Parent;
        }

        /// <summary>
        /// Gets the manhole object by requesting it from the manhole group.
        /// This is required by function <see cref="ConvertStructure"/> as it changes the source object storage
        /// </summary>
        /// <returns>
        /// Either the source object (if the source object is the manhole itself) 
        /// or source's parent (if the source object is an associated object)
        /// </returns>
        private IFogObject GetReRequestedManholeObject()
        {
            var manholeObject = this.GetManholeObject();
            // The node is fetched again from its group by OID because the structure conversion
            // changes how the source object is stored.
            return manholeObject.Group.GetObject(manholeObject.OID);
        }

        /// <summary>
        /// Converts conversion source.
        /// Strategy analyzes source and decides if it is a conversion of a structure into a manhole or
        /// a conversion of a manhole into a structure.
        /// </summary>
        /// <returns>
        /// Result of the conversion - the IFogObject that handles the new manhole
        /// and that can be an old manhole or a newly created manhole-related structure
        /// </returns>
        public IFogObject Convert()
        {
            // The source group decides the direction: node to structure, or structure back to node
            // or to another structure.
            if (this.SourceGroup.GroupName == StructureConstants.Manholes.ELEMENT_NAME)
            {
                return this.ConvertManhole();
            }

            return this.ConvertStructure();
        }

        /// <summary>
        /// Converts any manhole-associated structure into a manhole.
        /// </summary>
        /// <returns>
        /// Manhole object that can be retrieved from group and ready to use
        /// </returns>
        private IFogObject ConvertStructure()
        {
            // The node is re-requested before the source is deleted so it is still reachable
            // afterwards.
            var manholeObject = this.GetReRequestedManholeObject();
            this.SourceGroup.DeleteObject(this.Source);
            this.SourceGroup.StoreObject(this.Source);

            // Converting to a junction needs no new record; any other target gets a new dependent
            // record on the node.
            return this.TargetGroupName == StructureConstants.Manholes.ELEMENT_NAME
                       ? manholeObject
                       : this.CreateNewStructureOnManhole(manholeObject);
        }

        /// <summary>
        /// Creates a new manhole-associated structure and returns it as a result of the conversion.
        /// </summary>
        /// <returns>
        /// object that can be retrieved from associated group
        /// </returns>
        private IFogObject ConvertManhole()
        {
            var manholeObject = this.GetReRequestedManholeObject();
            return this.CreateNewStructureOnManhole(manholeObject);
        }

        /// <summary>
        /// Creates a new manhole-associated object and returns it.
        /// </summary>
        /// <param name="manholeObject">
        /// Source of the manhole-associated objects.
        /// </param>
        /// <returns>
        /// Created manhole-associated object
        /// </returns>
        private IFogObject CreateNewStructureOnManhole(IFogObject manholeObject)
        {
            // The target group comes from the source group's factory, so TargetGroupName must name
            // a group it knows.
            var destinationGroup = this.SourceGroup.GroupFactory.GetGroup(this.TargetGroupName);

            return destinationGroup.CreateNewDependentObject(manholeObject);
        }
    }
}
