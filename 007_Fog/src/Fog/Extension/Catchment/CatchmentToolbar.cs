/*
 * Registers a COM-visible toolbar that holds the catchment tools. Its constructor adds items in a
 * fixed order, some by type and some by ProgID string, and calls BeginGroup between runs of
 * related items. The caption comes from a localized resource through MakeFullToolbarCaption, and
 * Name is a fixed string.
 */
using System.Runtime.InteropServices;
using FOG.Extension.Base.Commands;

namespace FOG.Extension.Catchment
{
    /// <summary>
    /// COM clients locate this toolbar through the GUID and ProgId values bound to the constants
    /// below, so changing either breaks existing registrations.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid(GUID)]
    [ProgId(PROG_ID)]
    public sealed class CatchmentToolbar : Base.FogApplicationToolbar
    {
        #region Constants

        /// <summary>
        /// FOG toolbar GUID.
        /// </summary>
        public const string GUID = "D8305834-8752-4934-B0EE-DB8D6102F28D";
        /// <summary>
        /// FOG toolbar Prog ID.
        /// </summary>
        public const string PROG_ID = "FOG.Extension.Catchment.CatchmentToolbar";

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes the new instance of the <see cref="CatchmentToolbar"/> class.
        /// </summary>
        public CatchmentToolbar()            
		{
            // Items given as strings are resolved by ProgID. For example, this string equals
            // CatchmentTypeCombobox.PROG_ID, so the type combobox becomes the first item. The
            // order of the AddItem calls is the order of the items on the toolbar.
            this.AddItem("FOG.Extension.Catchment.CatchmentTypeCombobox");
            this.AddItem(typeof(CatchmentConstructionCommand));
            this.AddItem(typeof (ConnectionPointToolbarCommand));
            this.BeginGroup();

            // Tools from the HystemExtran7 project namespace are named only by ProgID string, so
            // this file needs no reference to their types.
            this.AddItem("FOG.Project.HystemExtran7.Commands.CreateConsumerTool");
            this.BeginGroup();

            this.AddItem(typeof(ManualCatchmentAssignmentCommand));			
            this.AddItem(typeof(AutomaticCatchmentAssignmentCommand));
		    this.AddItem(typeof(FlashConnectedObjectsTool));
            this.AddItem("FOG.Extension.Catchment.BuildConnectionGeometriesCommand");
            this.BeginGroup();

            this.AddItem("FOG.Extension.Catchment.CatchmentCalculationCommand");
            this.BeginGroup();

            this.AddItem("FOG.Project.HystemExtran7.Commands.AssignRaingaugeCommand");
            this.AddItem("FOG.Project.HystemExtran7.Commands.CreateNewHousingEstateCommand");
            this.AddItem("FOG.Project.HystemExtran7.Commands.He7FillCatchmentsWithAreaCommand");
            this.AddItem("FOG.Project.HystemExtran7.Commands.He7DivideSiteAreasOnCatchmentBorderCommand");
            this.BeginGroup();

            this.AddItem(typeof(CatchmentErrorCheckingCommand));
            this.AddItem("FOG.Extension.Catchment.StartTopologyCheckingCommand");
            this.BeginGroup();

            this.AddItem("FOG.Extension.Help.CatchmentHelpCommand");
		}

		/// <summary>
		/// Gets the toolbar caption.
		/// </summary>
		public override string Caption
		{
			get
			{
				// MakeFullToolbarCaption receives the localized text, so the caption follows the
				// resource language.
				return MakeFullToolbarCaption(Properties.Resources.CATCHMENT_TOOLBAR);
			}
		}

		public override string Name
		{
			// Name is a literal rather than a resource, so it stays the same in every UI language.
			get { return "CatchmentToolbar"; }
		}

		#endregion
	}
}
