using System;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.Objects;
using FOG.Project.SpecificObjects.Parameters;


namespace CalveNia.HE7Flooding2D.Objects.GroundclassArea2D
{
    /// <summary>
    /// User control for editing a <see cref="CalveNia.HE7Flooding2D.Objects.Groundclass2DArea.He7Groundclass2DAreaObject"/> instance.
    /// </summary>
    public partial class He7Groundclass2DAreaControl : FogObjectControl, IFogStructureEvents
    {
        /// <summary>
        /// Contains reference to parameter set combobox controller strategy.
        /// </summary>
        FogParameterSetComboboxStrategy m_groundClassComboboxStrategy;

        /// <summary>
        /// Initializes class instance - for designer only, do not use.
        /// </summary>
        public He7Groundclass2DAreaControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes the internal state of the control.
        /// </summary>
        /// <param name="fogObject">Contains <see cref="CalveNia.HE7Flooding2D.Objects.Groundclass2DArea.He7Groundclass2DAreaObject"/> to be edited.</param>        
        /// <param name="groupName">Contains the internal name of the group to which the edited object belongs to.</param>
        /// <param name="objectGroupFactory">Contains <see cref="CalveNia.HE7Flooding2D.Objects.Groundclass2DArea.He7Groundclass2DAreaObjectGroup"/> factory related to the object group that owns the edited object.</param>
        public He7Groundclass2DAreaControl(IFogObject fogObject, string groupName, IFogObjectGroupFactory objectGroupFactory)
            : this()
        {    
            // Binding to the group's element comes before any strategy is added, so the strategies
            // below attach to an already bound control.
            InitializeControlBindingToElement(objectGroupFactory, groupName);

            // The OID box is filled only for an existing object; with no object it keeps the
            // designer's empty value.
            if (fogObject != null)
            {
                txtOID.Text = fogObject.OID.ToString();
            }

            // The ground class choices come from the ground class element, so the combobox lists
            // stored ground class records rather than free text.
            var lookupTable = new FogControlLookupSource(CalveNia.HE7Flooding2D.Structure.Flooding2DStructureConstants.Groundclasses.ELEMENT_NAME);
            AddControlStrategy(new FogDataControlStrategy(CalveNia.HE7Flooding2D.Structure.Flooding2DStructureConstants.GroundclassAreas.GROUND_CLASS, FogObjectPropertyType.ParameterSet, cmbGroundclass)
            {
                Lookup = lookupTable
            });

            // The find button searches ground class areas by OID, the same key the object group is
            // initialised with.
            AddControlStrategy(new FogFindControlStrategy(CalveNia.HE7Flooding2D.Structure.Flooding2DStructureConstants.GroundclassAreas.OID, CalveNia.HE7Flooding2D.Structure.Flooding2DStructureConstants.GroundclassAreas.ELEMENT_NAME, btnOidFind));

            // This must run before Dispose, which calls Dispose on the strategy without a null
            // check.
            InitializeParameterComboboxStrategies(objectGroupFactory);

            // With no object there is no OID to show or search for, so both the box and its find
            // button are disabled.
            if (fogObject == null)
            {
                txtOID.Enabled = btnOidFind.Enabled = false;
            }

            // Init runs last so that every strategy registered above is present when the object's
            // values are loaded into the controls.
            Init(fogObject);
        }

        #region IFogStructureEvents Members

        /// <inheritdoc />
        public void OnStructureObjectCreate(IFogObject structureObject)
        {

        }

        /// <inheritdoc />
        public void OnStructureObjectDelete(IFogObject structureObject)
        {

        }

        #endregion

        /// <summary>
        /// Commences the Combobox Strategy for ground classes.
        /// </summary>
        /// <param name="objectGroupFactory">Contains a factory for the group, which attains access to the project.</param>
        void InitializeParameterComboboxStrategies(IFogObjectGroupFactory objectGroupFactory)
        {
            // Project falls back to null when no factory is given, as with the designer-only
            // constructor.
            m_groundClassComboboxStrategy = new FogParameterSetComboboxStrategy
            {
                EditorButton = this.btnEditGroundclass,
                ContentCombobox = this.cmbGroundclass,
                OwnerWindow = this,
                Project = (objectGroupFactory != null ? objectGroupFactory.Project : null),
                ParameterElementName = CalveNia.HE7Flooding2D.Structure.Flooding2DStructureConstants.Groundclasses.ELEMENT_NAME
            };
        }

        /// <summary>
        /// Releases all resources used by these comboboxes.
        /// </summary>
        void DisposeParameterComboboxStrategies()
        {
            // Dispose calls this only when components is not null, and it expects the strategy to
            // have been created by the full constructor.
            m_groundClassComboboxStrategy.Dispose();
        }

        /// <summary>
        /// Initializes lookup table choices on loading.
        /// </summary>
        /// <param name="e">Contains the arguments of the event.</param>
        protected override void OnLoad(EventArgs e)
        {
            // The base load runs first so the control is set up before the combobox strategy fills
            // its list.
            base.OnLoad(e);

            // The combobox is filled here, when the control loads, not in the constructor.
            m_groundClassComboboxStrategy.Initialize();
        }
    }
}
