namespace FOG.Project.FOG4Epanet.Objects
{
    using ESRI.ArcGIS.Geodatabase;
    using FOG.Interfaces;
    using FOG.Project.Objects.GroupEditing;

    /// <content>
    /// Implements an EpanetGroupEditedObject
    /// </content>
    internal class EpanetGroupEditedObject : FogGroupEditedObject, IEpanetGroupEditedObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EpanetGroupEditedObject"/> class. 
        /// The EpanetGroupEditedObject class constructor.
        /// </summary>
        /// <param name="rowBuffer">
        /// The ESRI row buffer.
        /// </param>
        /// <param name="element">
        /// The element.
        /// </param>
        public EpanetGroupEditedObject(IRowBuffer rowBuffer, IFogElement element)
            : base(rowBuffer, element)
        {
        }

        /// <inheritdoc />
        public new IEpanetGroupEditedObjectParameters Parameters
        {
            // The cast yields null if the base parameters are not of the Epanet type; the factory
            // always assigns that type, so objects it creates never return null here.
            get
            {
                return base.Parameters as IEpanetGroupEditedObjectParameters;
            }

            set
            {
                base.Parameters = value;
            }
        }

        /// <inheritdoc />
        public override bool Changed
        {
            get
            {
                // A pending linear-type conversion alone marks the object as changed, so it is
                // saved even when no field value differs.
                return base.Changed || this.Parameters.ConvertToLinearStructureType.HasValue;
            }
        }
    }
}
