using System;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.Objects;
using FOG.Project.SpecificObjects.Parameters;
using CalveNia.HE7Flooding2D.Structure;
using FOGResource = CalveNia.HE7Flooding2D.Properties.Resources;

namespace CalveNia.HE7Flooding2D.Objects.Building2D {
    /// <summary>
    /// Building Object Control
    /// </summary>
    public partial class He7Building2DControl : FogObjectControl, IFogStructureEvents {
        /// <summary>
        /// Created in InitializeParameterComboboxStrategies and loaded in OnLoad.
        /// </summary>
        private FogParameterSetComboboxStrategy m_segmentClassComboboxStrategy;

        /// <summary>
        /// Constructor
        /// </summary>
        public He7Building2DControl() {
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
        public He7Building2DControl(IFogObject fogObject, string groupName, IFogObjectGroupFactory objectGroupFactory)
            : this() {
            // Must come before any strategy is added.
            InitializeControlBindingToElement(objectGroupFactory, groupName);
            
            // Set the OID
            if (fogObject != null) txtOID.Text = fogObject.OID.ToString();

            // The combobox holds a SegmentClass ID taken from the parameter element.
            var bTypeLookup = new FogControlLookupSource(Flooding2DStructureConstants.SegmentClass.ELEMENT_NAME);
            AddControlStrategy(new FogDataControlStrategy(
                Flooding2DStructureConstants.Buildings.SEGMENT_CLASS,
                FogObjectPropertyType.IntegerLookup, cmbSegmentclass) { 
                    Lookup = bTypeLookup
                });        
        
            // Buildings are found by OID; the OID box is read only.
            AddControlStrategy(new FogFindControlStrategy(
                Flooding2DStructureConstants.Buildings.OID,
                Flooding2DStructureConstants.Buildings.ELEMENT_NAME, btnOidFind));

            // Initialize parameterized comboboxes that need to have DB access
            InitializeParameterComboboxStrategies(objectGroupFactory);

            // Without an object there is no OID to show or search for.
            if (fogObject == null) 
                txtOID.Enabled = btnOidFind.Enabled = false;

            // The segment class box is always disabled here, so a building's segment class is
            // shown but cannot be chosen in this panel.
            cmbSegmentclass.Enabled = false;
            // Runs after all strategies are registered and the enabled states are set.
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
            // Deferred to OnLoad because providers are not ready during construction.
            m_segmentClassComboboxStrategy.Initialize();
        }


    }
}
