using System;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.Objects;
using FOG.Project.SpecificObjects.Parameters;
using CalveNia.HE7Flooding2D.Structure;
using FOGResource = CalveNia.HE7Flooding2D.Properties.Resources;


namespace CalveNia.HE7Flooding2D.Objects.Breakline {
    /// <summary>
    /// Breakline Object Control
    /// </summary>
    public partial class He7BreaklineControl : FogObjectControl, IFogStructureEvents {
        /// <summary>
        /// Created in InitializeParameterComboboxStrategies and loaded only in OnLoad.
        /// </summary>
        private FogParameterSetComboboxStrategy m_segmentClassComboboxStrategy;

        /// <summary>
        /// Constructor
        /// </summary>
        public He7BreaklineControl() {
            // Kept separate so the full constructor can chain to it and get the designer controls
            // first.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fogObject">Fog object this control is associated with</param>
        /// <param name="groupName">Name of layers group</param>
        /// <param name="objectGroupFactory">Factory used to make new objects through the editor</param>
        public He7BreaklineControl(IFogObject fogObject, string groupName, IFogObjectGroupFactory objectGroupFactory)
            : this() {
            // Must come before any AddControlStrategy call.
            InitializeControlBindingToElement(objectGroupFactory, groupName);
            
            // Set the OID
            if (fogObject != null) txtOID.Text = fogObject.OID.ToString();

            // The combobox holds a SegmentClass ID, and the lookup source supplies the choices
            // from the parameter element.
            var bTypeLookup = new FogControlLookupSource(Flooding2DStructureConstants.SegmentClass.ELEMENT_NAME);
            AddControlStrategy(new FogDataControlStrategy(
                Flooding2DStructureConstants.Breaklines.SEGMENT_CLASS,
                FogObjectPropertyType.IntegerLookup, cmbSegmentclass) { 
                    Lookup = bTypeLookup
                });        
        
            // Breaklines have no name property, so the find button searches by OID; the OID box
            // itself is read only.
            AddControlStrategy(new FogFindControlStrategy(
                Flooding2DStructureConstants.Breaklines.OID,
                Flooding2DStructureConstants.Breaklines.ELEMENT_NAME, btnOidFind));

            // Initialize parameterized comboboxes that need to have DB access
            InitializeParameterComboboxStrategies(objectGroupFactory);

            // Without an object there is no OID to show or search for, so both controls are
            // disabled.
            if (fogObject == null) 
                txtOID.Enabled = btnOidFind.Enabled = false;

            // Runs after all strategies are registered.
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
            // Project is null when no factory is given.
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
            // Runs only from Dispose when disposing is true.
            m_segmentClassComboboxStrategy.Dispose();
        }

        /// <summary>
        /// Load control (here we initialize this properly - it cannot happen in ctor, until someone sets up
        /// providers properly)
        /// </summary>
        /// <param name="e">Event parameters</param>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // Database-backed loading is deferred to OnLoad, after base.OnLoad, once providers are
            // available.
            m_segmentClassComboboxStrategy.Initialize();
        }

   }
}
