using System;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.Objects;
using FOG.Project.SpecificObjects.Parameters;
using CalveNia.HE7Flooding2D.Structure;

using FOGResource = CalveNia.HE7Flooding2D.Properties.Resources;

namespace CalveNia.HE7Flooding2D.Objects.Boundary {
    /// <summary>
    /// Boundary object control
    /// </summary>
    internal sealed partial class He7BoundaryControl : FogObjectControl, IFogStructureEvents {
        /// <summary>
        /// Created in InitializeParameterComboboxStrategies and filled from the database only in
        /// OnLoad, so it holds no entries before the control is loaded.
        /// </summary>
        private FogParameterSetComboboxStrategy m_segmentClassComboboxStrategy;

        /// <summary>
        /// Constructor
        /// </summary>
        public He7BoundaryControl() {
            // Kept separate so the full constructor can chain to it and get the designer controls
            // before any strategy binds to them.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fogObject">Fog object this control is associated with</param>
        /// <param name="groupName">Name of layers group</param>
        /// <param name="objectGroupFactory">Factory used to make new objects through the editor</param>
        public He7BoundaryControl(IFogObject fogObject, string groupName, IFogObjectGroupFactory objectGroupFactory)
            : this() {
            // Comes before every AddControlStrategy call, so the group binding is in place before
            // any strategy is attached.
            InitializeControlBindingToElement(objectGroupFactory, groupName);
            
            // Associate controls to object properties using this object's property values and labels as the data source
            AddControlStrategy(new FogDataControlStrategy(
                Flooding2DStructureConstants.Boundaries.NAME,
                FogObjectPropertyType.String, txtBoundaryId));
            // The find button searches the boundary element by its NAME value, the same property
            // the text box edits.
            AddControlStrategy(new FogFindControlStrategy(
                Flooding2DStructureConstants.Boundaries.NAME,
                Flooding2DStructureConstants.Boundaries.ELEMENT_NAME, btnBoundaryIDFind));
           // The combobox stores the integer segment class ID, while the lookup source supplies
           // the entries from the segment class parameter element.
           var boundaryTypeLookup = new FogControlLookupSource(Flooding2DStructureConstants.SegmentClass.ELEMENT_NAME);
            // Binds the boundary's SEGMENT_CLASS property as an IntegerLookup, matching how
            // He7BoundaryObject declares that property.
            AddControlStrategy(new FogDataControlStrategy(
                Flooding2DStructureConstants.Boundaries.SEGMENT_CLASS,
                FogObjectPropertyType.IntegerLookup, cmbSegmentclass) {
                   Lookup = boundaryTypeLookup
               });
            
            // Initialize parameterized comboboxes that need to have DB access
            InitializeParameterComboboxStrategies(objectGroupFactory);

            // With no object there is nothing to name or look up, so the ID box and find button
            // are disabled; the segment class choice stays enabled.
            if (fogObject == null)
                txtBoundaryId.Enabled = btnBoundaryIDFind.Enabled = false;

            // Runs last, after all strategies are registered, so Init can load the object's values
            // into every bound control.
            Init(fogObject);
        }

        /// <summary>
        /// Structure object has been created.
        /// When the new object becomes part of the structure, it may need to take its OID as an ID
        /// </summary>
        /// <remarks>Specific objects implement, because of my lack of skill. 
        /// If I could bind only selected OID if the type was OID, I would have one implementation in the FogObjectControl provided for the structure</remarks>
        /// <param name="structureObject"></param>
        public void OnStructureObjectCreate(IFogObject structureObject) {
            
        }

        /// <summary>
        /// Structure has been deactivated
        /// </summary>
        /// <param name="structureObject">object</param>
        public void OnStructureObjectDelete(IFogObject structureObject) {
            
        }

        /// <summary>
        /// Initialize parameter-type comboboxes.
        /// </summary>
        /// <remarks>Encapsulated to make code more readable</remarks>
        /// <param name="objectGroupFactory">(optional) Object group factory that can help initialization</param>
        private void InitializeParameterComboboxStrategies(IFogObjectGroupFactory objectGroupFactory) {
            // A null factory leaves Project null, because the factory is the only source of a
            // project here.
            m_segmentClassComboboxStrategy = new FogParameterSetComboboxStrategy {
                EditorButton = btnEditSegmentclass,
                ContentCombobox = cmbSegmentclass,
                OwnerWindow = this,
                Project = objectGroupFactory == null ? null : objectGroupFactory.Project,
                ParameterElementName = Flooding2DStructureConstants.SegmentClass.ELEMENT_NAME,
            };
        }

        /// <summary>
        ///  Handle Control disposal
        /// </summary>
        private void DisposeParameterComboboxStrategies() {
            // Called from Dispose only when disposing is true, so the strategy is released
            // together with the designer components.
            m_segmentClassComboboxStrategy.Dispose();
        }

        /// <summary>
        /// Load control (here we initialize this properly - it cannot happen in ctor, until someone sets up
        /// providers properly)
        /// </summary>
        /// <param name="e">Event parameters</param>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // Comes after base.OnLoad, because the providers it needs for database access are not
            // set up during construction.
            m_segmentClassComboboxStrategy.Initialize();
        }


    }
}
