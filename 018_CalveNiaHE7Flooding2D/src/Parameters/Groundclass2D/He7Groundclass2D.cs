namespace CalveNia.HE7Flooding2D.Parameters.Groundclass2D
{
    using FOG.Interfaces;
    using CalveNia.HE7Flooding2D.Structure;
    using FOG.Project.HystemExtran7.SpecificObjects.Parameters;
    using System;

    /// <summary>
    /// A groundclass2d parameter.
    /// </summary>
    internal class He7Groundclass2D :
        He7Parameter,
        IHe7Groundclass2D
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="He7Groundclass2D"/> class.
        /// </summary>
        /// <param name="row">The row.</param>
        public He7Groundclass2D(IFogRow row)
            : base(row)
        {
        }

        #region IHe7Groundclass2D Members

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public override string ID
        {
            // The identifier is the numeric class ID rendered as text, so the class ID and not the
            // description is what makes a ground class unique in the dataset.
            get
            {
                // Convert.ToString on a null ClassID returns an empty string, so an item without
                // an ID reports an empty identifier rather than throwing.
                return Convert.ToString(this.ClassID);
            }     
        }

        /// <summary>
        /// Gets or sets the classID value.
        /// </summary>
        public int? ClassID
        {
            // Null when the row holds no ID yet, which is why the editor binds it as a nullable
            // value.
            get { return Row.GetNullableRowValue<int>(Flooding2DStructureConstants.Groundclasses.ID); }
            set { SetRowValue(Flooding2DStructureConstants.Groundclasses.ID, value); }            
        }

        /// <summary>
        /// Gets or sets the description of the groundclass
        /// </summary>
        public string Description
        {
            get { return Row.GetRowValue<string>(Flooding2DStructureConstants.Groundclasses.DESCRIPTION); }
            set { SetRowValue(Flooding2DStructureConstants.Groundclasses.DESCRIPTION, value); }
        }

        /// <summary>
        /// Gets or sets the manning strickler value of the groundclass
        /// </summary>
        public double? ManningStricklerValue
        {
            // Null means no roughness has been entered; the editor marks both null and values
            // outside 1 to 200 as errors but still stores them.
            get { return Row.GetNullableRowValue<double>(Flooding2DStructureConstants.Groundclasses.MANNING_STRICKLER_COEFFICIENT); }
            set { SetRowValue(Flooding2DStructureConstants.Groundclasses.MANNING_STRICKLER_COEFFICIENT, value); }
        }

       
        #endregion        

        #region Methods

        /// <summary>
        /// Assigns the id.
        /// </summary>
        /// <param name="newId">The new id.</param>
        public override void AssignId(string newId)
        {
            // The new id must parse as a 32-bit integer; Convert.ToInt32 throws on text such as
            // "A1" or on values beyond int range, and a null id becomes 0.
            ClassID = Convert.ToInt32(newId);
        }

        #endregion
    }
}
