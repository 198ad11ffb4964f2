namespace FOG.Project.FOG4Epanet.Objects.Manhole
{
    using System;
    using System.Linq;
    using FOG.Interfaces;
    using FOG.Project.Objects;

    /// <content>
    /// Implements an EpanetManholeAssociatedGroupEditing
    /// </content>
    internal abstract class EpanetManholeAssociatedGroupEditing : FogObjectGroupEditing
    {
        /// <inheritdoc />
        public override void OnSaved(IFogElementGroupEditing groupDescription)
        {
            // Base saving runs first so the conversion works on already stored node values.
            base.OnSaved(groupDescription);

            var task = this.CreateConversionTask(groupDescription);
            task.Convert();
        }

        /// <summary>
        /// Creates manhole conversion task based on group description.
        /// </summary>
        /// <param name="groupDescription">
        /// The group description.
        /// </param>
        /// <returns>
        /// Instance of <see cref="ManholeConversionTask"/> containing the instructions required
        /// for conversions
        /// </returns>
        protected virtual ManholeConversionTask CreateConversionTask(IFogElementGroupEditing groupDescription)
        {
            // Only objects with a requested point type take part; the cast in the query throws if
            // an object is not an Epanet edited object.
            var editedObjectsRequestingConversion = from IEpanetGroupEditedObject o in groupDescription.Objects
                where o.Parameters.ConvertToPointStructureType != null 
                select o;

            var taskMaker = new ManholeConversionTaskConstructor { Structure = this.Structure };
            return taskMaker.Construct(editedObjectsRequestingConversion);
        }
    }
}
