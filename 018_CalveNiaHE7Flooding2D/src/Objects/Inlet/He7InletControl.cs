using System;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.HystemExtran7;
using FOG.Project.Objects;
using FOG.Project.SpecificObjects.Parameters;
using CalveNia.HE7Flooding2D.Structure;


namespace CalveNia.HE7Flooding2D.Objects.Inlet
{
    /// <summary>
    /// User control for editing a <see cref="CalveNia.HE7Flooding2D.Objects.Inlet.He7InletObject"/> instance.
    /// </summary>
    public partial class He7InletControl : FogObjectControl, IFogStructureEvents
    {
        /// <summary>
        /// Contains reference to parameter set combobox controller strategy.
        /// </summary>
        FogParameterSetComboboxStrategy m_segmentClassComboboxStrategy;

        /// <summary>
        /// Initializes class instance - for designer only, do not use.
        /// </summary>
        public He7InletControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes the internal state of the control.
        /// </summary>
        /// <param name="fogObject">Contains <see cref="CalveNia.HE7Flooding2D.Objects.Inlet.He7InletObject"/> to be edited.</param>        
        /// <param name="groupName">Contains the internal name of the group to which the edited object belongs to.</param>
        /// <param name="objectGroupFactory">Contains <see cref="He7InletObjectGroup"/> factory related to the object group that owns the edited object.</param>
        public He7InletControl(IFogObject fogObject, string groupName, IFogObjectGroupFactory objectGroupFactory)
            : this()
        {
            // Binding happens first so the data, find and select strategies below attach to a
            // bound control.
            InitializeControlBindingToElement(objectGroupFactory, groupName);

            AddControlStrategy(new FogDataControlStrategy(Flooding2DStructureConstants.Inlets.NAME,
                FogObjectPropertyType.Text, txtName));
            // The manhole link is edited as plain text; the object stores it as a secondary key to
            // the manhole ID.
            AddControlStrategy(new FogDataControlStrategy(Flooding2DStructureConstants.Inlets.MANHOLE_CONNECTION,
                FogObjectPropertyType.Text, textManhole));
            AddControlStrategy(new FogDataControlStrategy(Flooding2DStructureConstants.Inlets.SURFACE_AREA,
                FogObjectPropertyType.RealValue, numSurfaceArea));
            AddControlStrategy(new FogDataControlStrategy(Flooding2DStructureConstants.Inlets.Q_MAX_TO_SEWER,
                FogObjectPropertyType.RealValue, numCapacity));

            // Street choices come from the street element of the sewer model, not from the 2D
            // structure.
            AddControlStrategy(new FogDataControlStrategy(Flooding2DStructureConstants.Inlets.STRASSE,
                FogObjectPropertyType.ParameterSet, cmbStreet) 
                {
                    Lookup = new FogControlLookupSource(He7StructureConstants.Streets.ELEMENT_NAME)
                });

            // The find button searches inlets by name, the same key the inlet group is initialised
            // with.
            AddControlStrategy(new FogFindControlStrategy(Flooding2DStructureConstants.Inlets.NAME, Flooding2DStructureConstants.Inlets.ELEMENT_NAME, btnFind));
            // Both the find button and the select checkbox work on the manhole link field but act
            // on manholes, so the user can pick the target manhole.
            AddControlStrategy(new FogFindControlStrategy(Flooding2DStructureConstants.Inlets.MANHOLE_CONNECTION, FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME, btnManholeIDFind));
            AddControlStrategy(new FogSelectControlStrategy(Flooding2DStructureConstants.Inlets.MANHOLE_CONNECTION, FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME, chcManholeIDSelect));

            // This must run before Dispose, which calls Dispose on the strategy without a null
            // check.
            InitializeParameterComboboxStrategies(objectGroupFactory);

            // With no object, searching by name is disabled; the manhole controls stay enabled.
            if (fogObject == null)
            {
                txtName.Enabled = btnFind.Enabled = false;
            }

            // Init runs after every strategy is registered so that all fields are loaded.
            Init(fogObject);
        }

        private void He7InletControl_Load(object sender, EventArgs e)
        {
            
        }

        #region IFogStructureEvents Members

        /// <inheritdoc/>
        public void OnStructureObjectCreate(IFogObject structureObject)
        {

        }

        /// <inheritdoc/>
        public void OnStructureObjectDelete(IFogObject structureObject)
        {

        }

        #endregion

        /// <summary>
        /// Commences the Combobox Strategy for streets.
        /// </summary>
        /// <param name="objectGroupFactory">Contains a factory for the group, which attains access to the project.</param>
        void InitializeParameterComboboxStrategies(IFogObjectGroupFactory objectGroupFactory)
        {
            m_segmentClassComboboxStrategy = new FogParameterSetComboboxStrategy
            {
                EditorButton = this.btnEditStreets,
                ContentCombobox = this.cmbStreet,
                OwnerWindow = this,
                Project = (objectGroupFactory != null ? objectGroupFactory.Project : null),
                ParameterElementName = He7StructureConstants.Streets.ELEMENT_NAME,
            };
        }

        /// <summary>
        /// Releases all resources used by these comboboxes.
        /// </summary>
        void DisposeParameterComboboxStrategies()
        {
            m_segmentClassComboboxStrategy.Dispose();
        }

        /// <summary>
        /// Initializes each of the comboboxes, if some of them relies on a lookup table, with its current values.
        /// </summary>
        /// <param name="e">Contains the arguments of the event.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The street combobox is filled when the control loads, after the base load has run.
            m_segmentClassComboboxStrategy.Initialize();
        }
    }
}
