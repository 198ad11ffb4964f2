/*
 * Edits one FOG object, or a whole group when no object is given, through data, find, select and
 * delete control strategies that derived controls register. Derived code is expected to call
 * InitializeControlBindingToElement, then AddControlStrategy, then Init and then AfterInit; change
 * events stay ignored from construction until AfterInit. A user edit goes from OnDataChanged to
 * OnValueApplied, which writes the value into the single object with validation or raises
 * OnChangeGroupValue when a group is edited. Group values come back through SetGroupValue, which
 * fills the control and builds a context menu of statistics and per-OID values; clicking an entry
 * replays it as an edit. Map selection and feature flashing go through processor objects that Init
 * creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;

using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.GUI.EsriStrategies;
using FOG.Project.Objects;
using FOG.Project.Objects.ObjectControl;
using FOG.Project.Objects.ObjectControl.Events;
using FOG.Project.Structure;

namespace FOG.Project
{
    public partial class FogObjectControl : UserControl, IFogObjectControl, IFogObjectControlImpl, IFogGroupObjectControl
    {
        /// <summary>
        /// Raised with the field name and new value when a control changes during group editing;
        /// subscriber exceptions are shown to the user, not rethrown.
        /// </summary>
        public event ChangeGroupValueEventHandler OnChangeGroupValue;
        /// <summary>
        /// Carries a delegate that receives the group's IFogGroupEditedObjectParameters, for group
        /// settings that are not object properties.
        /// </summary>
        public event EventHandler<ChangeParameterEventArgs> ParameterChangeRequested;

        /// <summary>
        /// The single edited object; null means group editing, which is what IsGroupEditing and
        /// IsSingleItemEditing test.
        /// </summary>
        protected IFogObject m_object;

        #region PropertyControlStrategies

        /// <summary>
        /// Holds every registered strategy; SubscribeToEvents only wires strategies that are in
        /// here when Init runs.
        /// </summary>
        protected PropertyControlStrategyCollection m_controlStrategyCollection =
            new PropertyControlStrategyCollection();

        #endregion
        /// <summary>
        /// Central switch for data control change events, so all of them can be muted at once while
        /// values are pushed into controls.
        /// </summary>
        private readonly PropertyControlEvents m_propertyControlEvents = new PropertyControlEvents();

        /// <summary>
        /// Kept in step with m_propertyControlEvents by StartControlUpdateByObject and
        /// EndControlUpdateByObject; it starts true because the constructor begins in ignoring
        /// mode.
        /// </summary>
        protected bool m_ignoreChangeEvents = true;

        #region properties
        /// <summary>
        /// Starts with change events muted, so values loaded while the editor is being built are
        /// not taken as user edits; AfterInit turns them on.
        /// </summary>
        public FogObjectControl()
        {
            InitializeComponent();

            SetStyle(ControlStyles.ContainerControl, false);
            StartControlUpdateByObject();
            ControlHelpCode = FogHelpCodes.None;
        }

        protected IFogObjectGroupFactory ObjectGroupFactory { get; private set; }
        protected IFogObjectMapSelectionProcessor SelectionProcessor { get; set; }

        private IFogObjectMapSearchProcessor FlashFeatureProcessor { get; set; }

        /// <summary>
        /// Must run before data strategies are added, since AddControlStrategy needs GroupName, and
        /// before Init, which needs ObjectGroupFactory, Structure and AppContext.
        /// </summary>
        protected void InitializeControlBindingToElement(IFogObjectGroupFactory objectFactory, string groupName)
        {
            ObjectGroupFactory = objectFactory;
            Structure = objectFactory.Project.Structure;
            GroupName = groupName;

            // AppContext is later handed to every select strategy in SubscribeToEvents to set up
            // its map selection handling.
            AppContext = new ApplicationContext(ObjectGroupFactory.Project.ConfigurationManager.Application);
        }

        protected IFogStructure Structure { get; private set; }
        

        /// <summary>
        /// Creates the map selection processor
        /// </summary>
        /// <returns></returns>
        protected virtual IFogObjectMapSelectionProcessor CreateMapSelectionProcessor()
        {
            return new FogObjectSimpleMapSelectionProcessor
            {
                Structure = ObjectGroupFactory.Project.Structure
            };
        }

        protected ApplicationContext AppContext { get; private set; }

        /// <summary>
        /// Both flags depend only on m_object, so they switch as soon as Init sets or leaves it
        /// null.
        /// </summary>
        protected bool IsGroupEditing { get { return m_object == null; } }
        protected bool IsSingleItemEditing { get { return m_object != null; } }

        #endregion
        #region add control strategies

        /// <summary>
        /// Binds the data strategy to this control's group element; throws if
        /// InitializeControlBindingToElement has not set a group name yet.
        /// </summary>
        protected void AddControlStrategy(FogDataControlStrategy dataControl)
        {
            if (string.IsNullOrEmpty(GroupName))
            {
                throw new InvalidOperationException("GroupName is not specified");
            }
            dataControl.TargetElementName = GroupName;
            m_controlStrategyCollection.Add(dataControl);
        }

        protected void AddControlStrategy(FogFindControlStrategy findControl)
        {
            m_controlStrategyCollection.Add(findControl);
        }

        protected void AddControlStrategy(FogSelectControlStrategy selectControl)
        {
            m_controlStrategyCollection.Add(selectControl);
        }

        /// <summary>
        /// Uses structure to initialize a control properties, domain, etc.
        /// </summary>        
        public void InitializePropertyControl(IObjectProperty property, IFogStructure structure)
        {
            // Only data strategies are looked up here; a property with no matching data control is
            // skipped without error.
            var name = property.Name;

            var propStrategy = m_controlStrategyCollection.TryGetDataControlByName(name);

            if (propStrategy != null)
            {
                propStrategy.Initialize(property, structure);
            }
        }

        #endregion 

        #region Strategies for different types of objects

        #region Start and end editing

        /// <summary>
        /// Sets start control update by events.
        /// </summary>
        public void StartControlUpdateByObject()
        {
            // Mutes the shared event switch; any later value pushed into a control does not reach
            // OnDataChanged until EndControlUpdateByObject.
            m_propertyControlEvents.SetIgnoreAllChangeEvents();
            m_ignoreChangeEvents = true;
        }

        /// <summary>
        /// Starts control update by events.
        /// </summary>
        public void EndControlUpdateByObject()
        {
            // Reverses StartControlUpdateByObject. It always enables events, even if they were
            // muted before the matching start call.
            m_propertyControlEvents.ListenToAllChangeEvents();
            m_ignoreChangeEvents = false;
        }

        #endregion

        public FogHelpCodes ControlHelpCode { get; protected set; }

        /// <summary>
        /// Obtains the data control strategy by a property name. 
        /// </summary>
        protected FogDataControlStrategy GetDataControl(string name)
        {
            return m_controlStrategyCollection.TryGetDataControlByName(name);
        }

        /// <summary>
        /// Returns null for a name with no data strategy, so callers cannot tell a missing control
        /// from an empty value.
        /// </summary>
        public virtual object GetValue(string name)
        {
            var dataControl = GetDataControl(name);
            if (dataControl == null)
            {
                return null;
            }
            return dataControl.GetValue();
        }

        /// <summary>
        /// Updates object's value with the control's
        /// </summary>
        /// <param name="name">Property name in object.</param>
        protected void UpdateObjectValueByControl(string name)
        {
            // Needs single item editing; in group editing m_object is null.
            m_object.SetValue(name, GetValue(name));
        }

        /// <summary>
        /// Base version returns null; derived controls may override it.
        /// </summary>
        public virtual IFogValidationResult ValidateValue(string sName, object value)
        {
            return null;
        }

        /// <summary>
        /// Applies value to a control.
        /// </summary>
        /// <param name="name">Property name of a control.</param>
        /// <param name="value">Value for the control displaying.</param>
        public virtual void ApplyValueToControl(string name, object value)
        {
            var dataControl = GetDataControl(name);
            if (dataControl != null)
            {
                // The edited object is passed along with the value, and it is null during group
                // editing.
                dataControl.SetValue(value, m_object);
            }
        }

        /// <summary>
        /// Call if object properties where updated externally. For example from map tool
        /// </summary>
        /// <param name="propertyNames"></param>
        protected void OnObjectPropertiesExternallyUpdated(params string[] propertyNames)
        {
            if (m_object == null)
            {
                throw new InvalidOperationException(
                    "This function requires object and can't work for group editing");                
            }
            StartControlUpdateByObject();
            try
            {
                foreach (var propertyName in propertyNames)
                {
                    ApplyValueToControl(propertyName, m_object.GetValue(propertyName));
                }
            }
            finally
            {
                EndControlUpdateByObject();
            }
        }

        /// <summary>
        /// Does nothing when controlName has no data strategy; otherwise the strategy binds its
        /// lookup to the given table element and fields.
        /// </summary>
        public void SetLookupBindingToControl(string controlName, IFogElement tableElement,
                                              string lookupFieldName, string idFieldName)
        {
            var dataControl = GetDataControl(controlName);

            if (dataControl != null)
            {
                dataControl.SetLookupBindingToControl(tableElement, lookupFieldName, idFieldName);
            }
        }

        /// <summary>
        /// Checks/unchecks select controls externally
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="controlName"></param>
        public void CheckSelectControlExternally(string groupName, string controlName)
        {
            // Only checks the matching select control and never unchecks the others; a control
            // that is already checked is left untouched.
            foreach (var selectControl in m_controlStrategyCollection.SelectControls)
            {
                var button = selectControl.Control;
                if (selectControl.GroupName == groupName
                    && selectControl.Name == controlName
                    && button.Checked == false)
                {
                    button.Checked = true;
                }
            }
        }

        /// <summary>
        /// Like CheckSelectControlExternally, but every other select control that is checked gets
        /// unchecked, so at most the named one stays checked.
        /// </summary>
        public void CheckSelectControlExternallyWithDeactivationOfOthers(string groupName, string controlName)
        {
            foreach (var selectControl in m_controlStrategyCollection.SelectControls)
            {
                var button = selectControl.Control;
                // Select strategies without a control are skipped here.
                if (button != null)
                {
                    if (selectControl.GroupName == groupName
                        && selectControl.Name == controlName)
                    {
                        if (button.Checked == false)
                        {
                            button.Checked = true;
                        }
                    }
                    else if (button.Checked == true)
                    {
                        button.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Used by OnDeactiveTool in group editing to clear every select button.
        /// </summary>
        public void UncheckAllSelectControlsExternally()
        {
            foreach (var selectControl in m_controlStrategyCollection.SelectControls)
            {
                if (selectControl.Control.Checked)
                {
                    selectControl.Control.Checked = false;
                }
            }
        }

        /// <summary>
        /// Call this method OnDeactiveTool().
        /// This method puts single item editor in the proper selecting state.
        /// </summary>        
        public void OnDeactiveTool()
        {
            if (IsSingleItemEditing)
            {
                m_object.OnSelectingToolDeactivated();
            }
            else
            {
                // For group object editors we set all SelectControl's Checked property to false
                // rather than call "OnSelectingToolDeactivated", like done for single item editing.
                // This is done because sometimes OnDeactiveTool() is called when chagning group    
                // editor tabs (see OnTabChangeRequested() in FogObjectInfoTabDialog)
                UncheckAllSelectControlsExternally();
            }

        }

        /// <summary>
        /// Wired in SubscribeToEvents to the SelectionInMap event of each select strategy's tool.
        /// </summary>
        private void OnSelectionDoneInMap(object sender, SelectedEventArgs e)
        {
            OnMapSelected(e.Selection, e.Keys);
        }

        private void OnMapSelected(ESRI.ArcGIS.Geometry.IGeometry selection, string[] keys)
        {
            try
            {
                // The tool keys give the group name in the first slot and the target field in the
                // second; a null or empty key array goes to the error message below.
                if (keys == null || keys.Length == 0)
                {
                    throw new InvalidOperationException("Invalid key from the tool");
                }

                // Targets are set again before each selection, so the processor always uses the
                // current object, group and control.
                SelectionProcessor.Target = m_object;
                SelectionProcessor.TargetGroup = ObjectGroupFactory.GetGroup(GroupName);
                SelectionProcessor.TargetControl = this;

                var def = new FogObjectMapSelectionDefinition
                {
                    GroupName = keys[0],
                    TargetFieldName = keys[1],
                    Selection = selection
                };

                var result = SelectionProcessor.ProcessMapSelection(def);

                // Only a result that asks for a message is shown; a null result is silent.
                if ((result != null) && (result.ShowMessage))
                {
                    CommonUtils.ShowInfoMessage(this, result.Message);
                }
            }
            catch (Exception exc)
            {
                CommonUtils.ShowErrorMessage(this, exc.ToString());
            }
        }

        /// <summary>
        /// Replaces the data control's context menu; SetGroupValue uses this to attach the
        /// per-field value menu.
        /// </summary>
        public void AssignContextMenuToControl(string controlName, ContextMenu contextMenu)
        {
            var dataControl = GetDataControl(controlName);
            if (dataControl != null)
            {
                dataControl.Control.ContextMenu = contextMenu;
            }
        }

        /// <summary>
        /// Returns true only when it could switch to this control's tab and scroll to it; with
        /// originOnly set, that happens only for the dialog's origin object.
        /// </summary>
        public bool FocusIntoView(bool originOnly)
        {
            if (Parent == null)
            {
                return false;
            }

            try
            {
                #region local variables

                // Expects this control to sit in a FlowLayoutPanel on a TabPage of a TabControl,
                // inside a Panel in a FogObjectInfoTabDialog; any other parent chain fails a cast
                // and the method returns false.
                var scrollPanel = (FlowLayoutPanel)Parent;
                var currentGroupControlTabPage = (TabPage)scrollPanel.Parent;
                var groupControlTabHost = (TabControl)currentGroupControlTabPage.Parent;
                var groupTabsPanel = (Panel)groupControlTabHost.Parent;
                var objectInfoTabDialog = (FogObjectInfoTabDialog)groupTabsPanel.Parent;

                #endregion

                if (!originOnly || (objectInfoTabDialog.IsOriginObject(m_object)))
                {
                    objectInfoTabDialog.Focus();
                    groupControlTabHost.SelectedTab = currentGroupControlTabPage;
                    scrollPanel.ScrollControlIntoView(this);
                    return true;
                }
            }
            catch
            {
                ;
            }
            return false;
        }

        /// <summary>
        /// Initialize data and subscribe events of the form.
        /// </summary>
        /// <param name="fogObject"></param>
        protected void Init(IFogObject fogObject)
        {
            // A null fogObject selects group editing for the whole lifetime of the control.
            m_object = fogObject;
            SelectionProcessor = CreateMapSelectionProcessor();
            // The flash processor only gets the object and the structure here; OnFindClicked
            // passes the group and field names on each click.
            FlashFeatureProcessor = new FogObjectMapSearchProcessor
                                        {Structure = Structure, Target = m_object, TargetControl = this};
            SubscribeToEvents();
        }

        #region subscribe events

        /// <summary>
        /// Runs once, from Init; strategies added afterwards get no handlers.
        /// </summary>
        private void SubscribeToEvents()
        {
            m_propertyControlEvents.ControlChanged += OnDataChanged;
            // Table field strategies use this event for their lookup buttons, which
            // OnTableDataEdit handles.
            m_propertyControlEvents.AdditionalEditorRequested += OnTableDataEdit;

            foreach (
                var dataControl in
                    m_controlStrategyCollection.DataControls)
            {
                m_propertyControlEvents.SubscribeControl(dataControl);
            }

            foreach (
                var findControl in
                    m_controlStrategyCollection.FindControls)
            {
                findControl.Control.Click += OnFindClicked;
            }

            foreach (
                var selectControl in
                    m_controlStrategyCollection.SelectControls)
            {
                // Each select strategy needs AppContext before its SelectionToolStrategy can raise
                // SelectionInMap.
                selectControl.InitilizeSelectionHandling(AppContext);
                selectControl.SelectionToolStrategy.SelectionInMap += OnSelectionDoneInMap;
            }

            // The delete strategy always exists in the collection, but its button may not, so a
            // click handler is only attached when there is one.
            if (m_controlStrategyCollection.DeleteControl.Control != null)
            {
                m_controlStrategyCollection.DeleteControl.Control.Click += OnDeleted;
            }
        }

        #endregion
        /// <summary>
        /// Last step of setup; until it runs, control changes are not applied to the object or the
        /// group.
        /// </summary>
        public virtual void AfterInit()
        {
            EndControlUpdateByObject();
        }

        /// <summary>
        /// Handles OnDataChanged event when TextChanged, Leave, DateValueChanged, 
        /// Enter, DropDown events are fired.
        /// </summary>
        protected void OnDataChanged(object sender, EventArgs e)
        {
            // A sender that is not a Control, or a control with no data strategy, is ignored
            // below.
            var control = sender as Control;

            //sender can be list box filter control and it is OK

            var dataControl = FindDataControlByControl(control);

            if (dataControl == null)
            {
                return;
            }

            // The same path handles user edits, SetValueExternally and clicks on context menu
            // values.
            OnValueApplied(dataControl);
        }

        /// <summary>
        /// Set value of a control and apply changes in the object or a group
        /// </summary>
        /// <param name="controlName"></param>
        /// <param name="controlValue"></param>
        public void SetValueExternally(string controlName, object controlValue)
        {
            // Unknown names are ignored, so nothing is written for a missing control.
            var dataControl = GetDataControl(controlName);
            if (dataControl == null)
            {
                return;
            }

            // The value is put into the control first, then read back through GetValue, so the
            // object or group gets the control's own version of the value.
            ApplyValueToControl(controlName, controlValue);

            OnValueApplied(dataControl);
        }

        /// <summary>
        /// Applies the control's value to the edited object or to the group.
        /// </summary>
        private void OnValueApplied(FogDataControlStrategy dataControl)
        {
            // object was edited
            if (IsSingleItemEditing)
            {
                SetValueToObjectWithValidation(dataControl);
            }
            else if (!m_updating) // group was edited
            {
                // m_updating is true while SetGroupValue or ResetGroupValues fill controls; this
                // check keeps those values from being raised back to the group as edits.
                SetValueToGroupEditing(dataControl.Name, GetValue(dataControl.Name));
            }
        }

        private void SetValueToObjectWithValidation(FogDataControlStrategy dataControl)
        {
            // The stored value is compared with the control value so that an event without a real
            // change does not call SetValue.
            var propValue = m_object.GetValue(dataControl.Name);
            // For YseNoType the stored value is turned into a bool first; a stored 1 or -1 becomes
            // true and then matches a checked control value of true.
            if (dataControl.DataType == FogObjectPropertyType.YseNoType)
            {
                propValue = propValue != null ? (object)Convert.ToBoolean(propValue) : null;
            }
            var controlValue = GetValue(dataControl.Name);

            // Writes only on a change: stored null against a non-null control value, or a stored
            // value not equal to it; null against null counts as no change.
            if ((propValue == null && controlValue != null)
                || (propValue != null && !propValue.Equals(controlValue)))
            {
                // If the object rejects the value, the control is set back to the stored value,
                // which is already converted to bool for YseNoType.
                var validationResult = m_object.SetValue(dataControl.Name, controlValue);
                if (validationResult != null && !validationResult.Validated)
                {
                    //update control to old value
                    ApplyValueToControl(dataControl.Name, propValue);
                }
            }
        }

        /// <summary>
        /// Updates value for changes group member by member.
        /// </summary>
        protected virtual void SetValueToGroupEditing(string field, object value)
        {
            // Derived controls can override this, for example to convert the value before the
            // group event is raised.
            RaiseOnChangeGroupValueEvent(field, value);
        }

        /// <summary>
        /// Raises OnChangeGroupValue event.
        /// </summary>
        private void RaiseOnChangeGroupValueEvent(string field, object value)
        {
            try
            {
                // With no subscribers the change is dropped silently.
                if (OnChangeGroupValue != null)
                {
                    OnChangeGroupValue(field, value);
                }
            }
            catch (Exception exc)
            {
                CommonUtils.ShowErrorMessage(this, exc.ToString());
            }
        }

        /// <summary>
        /// Update the specific group parameter, which is not object's property
        /// </summary>
        /// <param name="modifier"></param>
        protected void UpdateGroupParameter(Action<IFogGroupEditedObjectParameters> modifier)
        {
            // The modifier only runs if a ParameterChangeRequested subscriber calls it.
            OnGroupEditedObjectParameterChangeRequested(modifier);
        }

        /// <summary>
        /// Raises ParameterChangeRequested event.
        /// </summary>
        private void OnGroupEditedObjectParameterChangeRequested(Action<IFogGroupEditedObjectParameters> modifier)
        {
            try
            {
                if (ParameterChangeRequested != null)
                {
                    ParameterChangeRequested(this, new ChangeParameterEventArgs
                    {
                        Modifier = modifier
                    });
                }
            }
            catch (Exception exc)
            {
                CommonUtils.ShowErrorMessage(this, exc.ToString());
            }
        }

        /// <summary>
        /// Find strategy corresponding to a control
        /// </summary>
        private FogDataControlStrategy FindDataControlByControl(Control control)
        {
            // Matching is by reference to the strategy's control, and the first match wins.
            if (control == null)
            {
                return null;
            }
            else
            {
                return (from dataControl in m_controlStrategyCollection.DataControls
                        where dataControl.Control == control
                        select dataControl).FirstOrDefault();
            }
        }
        /// <summary>
        /// Called when additional editor is required.     
        /// </summary>
        protected void OnTableDataEdit(object sender, EventArgs e)
        {
            try
            {
                #region find corresponding data control

                /*
                 * We need to find a FogDataControlStrategy corresponding to the button,
                 * which was clicked by user.
                 * We have assigned click handlers to the buttons but to get access to 
                 * the strategy we need to find it associated with the clicked button.
                 */

                var studiedStrategy = (from strategy in m_controlStrategyCollection.DataControls
                                       where strategy.Control is FOGTableFieldControl &&
                                             strategy.Lookup != null
                                       where strategy.Lookup.InvokingButton == sender
                                       select strategy).FirstOrDefault();

                // No table field strategy has a lookup whose invoking button is the sender; this
                // goes to the catch below.
                if (studiedStrategy == null)
                {
                    throw new InvalidOperationException("Can't find data control corresponding to sender");
                }

                #endregion

                // The current control value is used as the item id and must be a string or null,
                // because the cast fails for any other type.
                var itemFilter = new FogItemEditorFilter
                {
                    ElementName = studiedStrategy.Lookup.ElementName,
                    Id = (string)GetValue(studiedStrategy.Name),
                    FilteringFieldValue = ((FOGTableFieldControl)studiedStrategy.Control).FilteringFieldValue,
                    
                };

                // The editor is owned by the form that holds the lookup button.
                var ownerForm = studiedStrategy.Lookup.InvokingButton;

                ObjectGroupFactory.Project.Structure.Editors
                    .ShowEditor(ownerForm.FindForm(), itemFilter);
            }
            catch (Exception exc)
            {
                CommonUtils.ShowErrorMessage(ObjectGroupFactory.Project.OwnerHWnd, exc.ToString());
            }
        }

        private void OnFindClicked(object sender, EventArgs e)
        {
            var control = sender as Control;
            if (control == null)
            {
                return;
            }

            // Expects the clicked control to belong to a registered find strategy, since First
            // throws when none matches.
            var strategy =
                m_controlStrategyCollection.FindControls.First(
                           c => c.Control == control);
            try
            {
                // Only the exception message is shown here, while most other handlers show the
                // full exception text.
                FlashFeatureProcessor.FlashItemInMap(strategy.GroupName, strategy.Name);                 
            }
            catch (Exception exc)
            {
                CommonUtils.ShowErrorMessage(ObjectGroupFactory.Project.OwnerHWnd,
                    exc.Message);
            }
        }

        /// <summary>
        /// Ignored in group editing; for a single object, deletion goes through the object's group.
        /// </summary>
        protected void OnDeleted(object sender, EventArgs e)
        {
            if (!IsSingleItemEditing)
                return;

            m_object.Group.DeleteObject(m_object);
        }
        #endregion
        #region IFogGroupObjectControl strategy
        
        /// <summary>
        /// Set only by InitializeControlBindingToElement.
        /// </summary>
        public string GroupName { get; private set; }

        /// <summary>
        /// Clears every data control and sets it to null. m_updating stops these resets from going
        /// out as group edits, and it also skips the call when a reset or SetGroupValue is already
        /// running.
        /// </summary>
        public void ResetGroupValues()
        {
            if (m_updating)
            {
                return;
            }
            m_updating = true;
            try
            {
                foreach (var dataControl in m_controlStrategyCollection.DataControls)
                {
                    // Exceptions from resetting or applying values are swallowed, so one failing
                    // control ends the loop but still leaves m_updating cleared.
                    dataControl.ResetControl(ObjectGroupFactory.Project.Structure);
                    ApplyValueToControl(dataControl.Name, null);                    
                }
            }
            catch
            {
                
            }
            m_updating = false;
        }

        /// <summary>
        /// Guard shared by ResetGroupValues, SetGroupValue and OnValueApplied; it is not
        /// thread-synchronized and only covers nested calls on the same thread.
        /// </summary>
        private bool m_updating;

        /// <summary>
        /// Always returns null here.
        /// </summary>
        public object GetGroupValue(string field)
        {
            return null;
        }
        /// <summary>
        /// Shows the common value if there is one and builds a context menu: average, minimum and
        /// maximum where they are not NaN, then per-object values with their OIDs. Calls made while
        /// another update is running are skipped.
        /// </summary>
        public void SetGroupValue(string field, object equalValue, bool isEqualValues, IDictionary<int, object> allValues, 
            double averageValue, double minValue, double maxValue)
        {
            if (m_updating)
            {
                return;
            }

            m_updating = true;
            try
            {
                // equalValue fills the control; when members differ, callers presumably pass null,
                // but the menu below still lists each member's value.
                ApplyValueToControl(field, equalValue);

                Control control = null;
                var dataControl = m_controlStrategyCollection.TryGetDataControlByName(field);
                if (dataControl != null)
                {
                    control = dataControl.Control;
                }

                // A new menu is built on every call and replaces the previous one through
                // AssignContextMenuToControl.
                var menu = new ContextMenu();

                //insert statistics
                if (!Double.IsNaN(averageValue))
                {
                    var menuItem = CreateMenuItem(Resources.AVERAGE_VALUE, null, averageValue, field);
                    menu.MenuItems.Add(menuItem);
                }
                if (!Double.IsNaN(minValue))
                {
                    var menuItem = CreateMenuItem(Resources.MINIMUM_VALUE, null, minValue, field);
                    menu.MenuItems.Add(menuItem);
                }
                if (!Double.IsNaN(maxValue))
                {
                    var menuItem = CreateMenuItem(Resources.MAXIMUM_VALUE, null, maxValue, field);
                    menu.MenuItems.Add(menuItem);
                }

                // Adds a separator only when at least one statistic was added.
                if (menu.MenuItems.Count > 0)
                {
                    menu.MenuItems.Add("-");
                }

                #region insert top 10

                // Maps stored values to display text, so menu entries can show names instead of
                // raw codes.
                IDictionary<object, string> face = null;//we need to show face value

                //we need convert control value into string for the Menu
                if (control != null)
                {
                    if (control is FOGDomainControl)
                    {
                        face = ((FOGDomainControl)dataControl.Control).ValuesAndNames;
                    }
                    else if (control is FOGTableFieldControl)
                    {
                        face = ((FOGTableFieldControl)dataControl.Control).ValuesAndNames;
                    }
                    else if (control is CheckBox)
                    {
                        // Keys are boxed, so only short or bool values find a text here; for
                        // example a stored (short)-1 shows as the true text, but an int 0 finds no
                        // match and shows its raw value.
                        face = new Dictionary<object, string>()
                                   {
                                       {(short) 0, Resources.FALSE_TEXT},
                                       {(short) -1, Resources.TRUE_TEXT},
                                       {(short) 1, Resources.TRUE_TEXT},
                                       {false, Resources.FALSE_TEXT},
                                       {true, Resources.TRUE_TEXT}
                                   };    
                    }
                }

                #region add all menu items

                // Counts entries in enumeration order. Entries 1 to 9 go straight into the menu;
                // at entry 10 a separator and the All Values submenu are added; the submenu lists
                // entries 1 to 99. With 5 values there are 5 direct items and no submenu; with 150
                // values there are 9 direct items and a submenu of 99.
                var allValuesNumber = 0;
                var submenu = new MenuItem(Resources.ALL_VALUES);
                foreach (var menuItem in allValues)
                {
                    allValuesNumber++;

                    string faceVal = null;
                    if (menuItem.Value != null)//null == empty
                    {
                        if (face != null)
                        {
                            // A value missing from the face map keeps faceVal null, so
                            // CreateMenuItem falls back to formatting the raw value.
                            face.TryGetValue(menuItem.Value, out faceVal);
                        }
                    }

                    // The 10th entry adds the submenu to the menu but is not added itself as a
                    // direct item.
                    if (allValuesNumber < 10)
                    {
                        var oid = menuItem.Key;
                        //add to main menu
                        menu.MenuItems.Add(CreateMenuItem("For OID " + oid + " value", faceVal, menuItem.Value, field));
                    }
                    else if (allValuesNumber == 10)
                    {
                        menu.MenuItems.Add("-");
                        menu.MenuItems.Add(submenu);
                    }

                    if (allValuesNumber < 100)
                    {
                        var oid = menuItem.Key;
                        //add to submenu
                        submenu.MenuItems.Add(CreateMenuItem("For OID " + oid + " value", faceVal, menuItem.Value, field));
                    }
                }

                #endregion

                // Silently does nothing when the field has no data control.
                AssignContextMenuToControl(field, menu);

                #endregion
            }
            catch
            {
                
            }
            // Reached after the try or the empty catch, so a failure while building the menu never
            // leaves m_updating stuck at true.
            m_updating = false;
        }

        /// <summary>
        /// Group editing hosts use this control itself as the visible control.
        /// </summary>
        public Control GroupControl
        {
            get { return this; }
        }
        #endregion

        #region helpers for context menu

        /// <summary>
        /// Builds the label from the display text when there is one, otherwise from the value. A
        /// double is rounded to 5 places (3.14159265 gives "= 3.14159"), NaN and null use the null
        /// template, and an empty string uses the empty template. Field and value go into Tag for
        /// OnContextMenuClick.
        /// </summary>
        private MenuItem CreateMenuItem(string text, string faceValue, object value, string field)
        {
            var menuItem = new MenuItem();

            //apply face value
            if (faceValue != null)
            {
                text = text + " '" + faceValue + "'";
            }
            else if (value != null)
            {
                if (value is Double)
                {
                    if (!Double.IsNaN((Double)value))
                    {
                        text = text + " = " + Math.Round((double)value, 5);
                    }
                    else
                    {
                        text = string.Format(Resources.IS_NULL_TEMPLATE, text);
                    }
                }
                else if (value is String)
                {
                    if (((String)value).Length > 0)
                    {
                        text = text + " = '" + (string)value + "'";
                    }
                    else
                    {
                        text = string.Format(Resources.IS_EMPTY_STRING_TEMPLATE, text);
                    }
                }
                else
                {
                    text = text + " = " + value;
                }
            }
            else
            {
                text = string.Format(Resources.IS_NULL_TEMPLATE, text);
            }

            menuItem.Text = text;
            // OnContextMenuClick reads this pair back, field first and value second.
            menuItem.Tag = new object[] { field, value };
            menuItem.Click += OnContextMenuClick;

            return menuItem;
        }

        private void OnContextMenuClick(object sender, EventArgs e)
        {
            try
            {
                // Only menu items made by CreateMenuItem have this handler, so the sender is a
                // MenuItem whose Tag holds the field and value pair.
                var menuItem = (MenuItem)sender;

                if (menuItem.Tag != null)
                {
                    var data = (object[])menuItem.Tag;
                    var field = (string)data[0];
                    var value = data[1];

                    var dataControl = m_controlStrategyCollection.TryGetDataControlByName(field);
                    // A field that is no longer a data control, or a disabled control, ignores the
                    // click, so read-only fields cannot be changed from the menu.
                    if (field == null
                        || dataControl == null
                        || !dataControl.Control.Enabled)
                    {
                        return;
                    }

                    // The chosen value is put into the control and then sent through OnDataChanged
                    // as if the user had typed it, so it reaches the object with validation, or
                    // the group event.
                    ApplyValueToControl(field, value);

                    OnDataChanged(dataControl.Control,
                        EventArgs.Empty);
                }
            }
            catch (Exception exc)
            {
                CommonUtils.ShowErrorMessage(this, exc.ToString());
            }
        }

        #endregion
    }
}
