/*
 * Drives an ArcGIS map tool for manually assigning source areas to targets. Activating it loads
 * the configuration and the existing connection rows, opens a dialog bound to a shared tree of
 * assignment components, reselects those components' features on the map and subscribes to editor
 * events. Dialog buttons, key presses and editor events lead to ClearAll or Assign. Assign
 * validates the tree, asks for confirmation when already assigned rows carry errors, writes the
 * rows through FogManualAssigner in one workspace edit operation, reloads the connection rows and
 * clears everything. m_ignoreSelectionEvents lets the class change the map selection without its
 * own selection handler wiping the pending tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual
{
    /// <summary>
    /// Derived classes supply CustomInitialize, which runs first in Initialize. Nothing in this
    /// class assigns ManualAssigner or AssignmentConfiguration, yet Initialize uses both right
    /// after it, so that override has to set them.
    /// </summary>
    public abstract class FogManualSourceAreaAssignmentGui : IFogManualAssignmentGui
    {
        private readonly IFogExtension m_extension;

        /// <summary>
        /// Wrapper around the host application, created once from the extension. It is used for the
        /// active view, the map context, window handles and command lookup.
        /// </summary>
        protected ApplicationContext m_appContext;

        /// <summary>
        /// The single dialog instance. GetOrCreateAssignDialog rebuilds it once it is disposed, and
        /// OnCurrentProjectChanged disposes and drops it so the next activation starts fresh.
        /// </summary>
        private FogManualAssignmentDialog m_dialog;
        /// <summary>
        /// Set while this class changes the map selection itself (SelectAndRefresh, ClearAll), so
        /// OnSelectionChanged does not clear the pending assignments in response. Both of those
        /// methods reset it in a finally block.
        /// </summary>
        protected bool m_ignoreSelectionEvents;

        protected abstract void CustomInitialize();

        protected FogManualSourceAreaAssignmentGui(IFogExtension extension)
        {
            m_extension = extension;
            m_appContext = new ApplicationContext(m_extension.Application);
            // No tool implementation is attached here. The Validator is created once and reused,
            // and Validate gives it fresh inputs on every call.
            AssignmentToolImpl = null;
            Validator = new FogManualAssignmentValidator();
        }

        #region IFogManualSourceAreaAssignmentGui properties

        #region IFogManualAssignmentGui Members

        public IFogManualAssignmentToolImpl AssignmentToolImpl { get; private set; }

        protected FogManualAssignmentValidator Validator { get; set; }

        /// <summary>
        ///   if needed, the colletion must be clear()
        /// </summary>
        public IManualAssignmentComponentCollection AssignmentSources { get; private set; }

        /// <summary>
        ///   if needed, the clear() method of this must be called
        /// </summary>
        public IFogManualAssignmentStrategy CurrentAssignmentStrategy
        {
            // Reads through the dialog, so it works only after GetOrCreateAssignDialog has created
            // one.
            get { return m_dialog.CurrentAssignmentStrategy; }
        }

        #endregion

        #region IFogManualAssignmentGui Members eigentlich Implementation?

        /// <summary>
        /// Snapshot of all connection table rows, refreshed by UpdateConnectionTableRowCollection.
        /// It feeds validation and is handed to the assigner as the existing rows.
        /// </summary>
        protected IFogConnectionTableRowCollection AllConnections { get; private set; }

        protected IFogManualAssignmentConfiguration AssignmentConfiguration { get; set; }

        protected FogManualAssigner ManualAssigner { get; set; }

        #endregion

        private ICalveNia Project
        {
            get
            {
                return m_extension.ProjectRepository.CurrentProject;
            }
        }
        protected IFogStructure Structure
        {
            get
            {
                // Null when no project is current, so Assign and ConnectionRowDataset need an open
                // project.
                return (Project != null) ? Project.Structure : null;
            }
        }

        #endregion IFogManualAssignmentGui properties

        #region initialize form

        /// <summary>
        /// Reuses the dialog while it is alive. Otherwise the previous component collection is
        /// cleared and replaced by a new one that the new dialog shares, so AssignmentSources and
        /// the dialog tree are the same object. The dialog's assign, cancel, clear and node clicks
        /// call Assign, Deactivate, ClearAll and FlashFeature. It lists the configuration's area
        /// assignment groups, so AssignmentConfiguration must already be set.
        /// </summary>
        public Form GetOrCreateAssignDialog()
        {
            if (m_dialog == null || m_dialog.IsDisposed || m_dialog.Disposing)
            {
                if (AssignmentSources != null)
                {
                    AssignmentSources.Clear();
                }
                AssignmentSources = new ManualAssignmentComponentCollection();
                m_dialog = new FogManualAssignmentDialog(AssignmentSources)
                           {
                               Assignments = AssignmentConfiguration.AreaAssignmentGroups,
                               AssignClick = Assign,
                               CancelClick = Deactivate,
                               ClearClick = ClearAll,
                               NodeClick = FlashFeature
                           };
            }

            return m_dialog;
        }

        /// <summary>
        /// Owner for message boxes: the dialog while it has a live window handle, otherwise the
        /// application window.
        /// </summary>
        protected IWin32Window Hwnd
        {
            get
            {
                if (m_dialog != null && !m_dialog.IsDisposed && m_dialog.IsHandleCreated)
                {
                    return m_dialog;
                }
                return m_appContext.ApplicationWnd;
            }
        }

        /// <summary>
        /// Confirmation text Assign shows when already assigned rows have errors; derived classes
        /// may override it.
        /// </summary>
        protected virtual string Message
        {
            get
            {
                return Resources.MANUAL_ASSIGNMENT_SAVING_CONFIRMATION_IF_WARNINGS;
            }
        }

        /// <summary>
        /// True from OnClicked until deactivation or stop editing. It blocks a second activation,
        /// which would register the event handlers twice, and it gates Reset, Deactivate and
        /// OnSelectionChanged.
        /// </summary>
        protected bool IsToolActive { get; private set; }
        #endregion initialize form

        #region IFogManualAssignmentToolImpl et al. Methods

        #region IFogManualAssignmentToolImpl et al. Methods
        /// <summary>
        /// The order of these steps matters. Initialize prepares the configuration and connection
        /// rows the dialog needs, and the dialog must exist before it can be shown. The map
        /// selection is restored from the component tree before the editor events are subscribed.
        /// </summary>
        public void OnClicked()
        {
            if (IsToolActive)
            {
                return;
            }
            IsToolActive = true;

            m_appContext.ExecuteCommand("{37C833F3-DBFD-11D1-AA7E-00C04FA37860}");

            Initialize();
            GetOrCreateAssignDialog();
            ShowFormIfHidden();
            CheckExistingAssimentGroupsAndRestoreSelection();
            RegisterGlobalEventHandlers();
        }

        /// <summary>
        /// Always lets the host deactivate the tool. It only unsubscribes from the editor and
        /// leaves the dialog and pending components as they are.
        /// </summary>
        public bool OnDeactivate()
        {
            IsToolActive = false;
            UnRegisterGlobalEventHandlers();
            return true;
        }

        public bool IsEnabled()
        {
            return true;
        }

        public void OnStartSelect() { }

        public void OnBreakSelect() { }

        public virtual void OnStopSelect(ESRI.ArcGIS.Geometry.IGeometry selection)
        {
            ShowFormIfHidden();
        }

        /// <summary>
        /// keyCode 27 clears the pending assignments and 13 runs Assign. Every other key and the
        /// shift state are ignored.
        /// </summary>
        public void OnKeyDown(int keyCode, int shift)
        {
            if (keyCode == 27)
            {
                ClearAll();
                return;
            }
            if (keyCode == 13)
            {
                Assign();
            }
        }
        public void OnKeyUp(int keyCode, int shift) { }
        public void OnMouseDown(int button, int shift, int x, int y) { }
        public void OnMouseMove(int button, int shift, int x, int y) { }
        public void OnMouseUp(int button, int shift, int x, int y) { }

        /// <summary>
        /// Disposes the dialog so the next GetOrCreateAssignDialog builds a new one, and empties
        /// the pending components.
        /// </summary>
        public void OnCurrentProjectChanged()
        {
            UnRegisterGlobalEventHandlers();
            if (m_dialog != null) m_dialog.Dispose();
            m_dialog = null;
            
            if (AssignmentSources != null)
            {
                AssignmentSources.Clear();
            }
        }

        /// <summary>
        /// Does nothing while the tool is inactive. Otherwise it drops the pending assignments and
        /// reloads the connection rows.
        /// </summary>
        public void Reset()
        {
            if (IsToolActive)
            {
                ClearAll();
                UpdateConnectionTableRowCollection();
            }
        }

        /// <summary>
        /// Serves as the dialog's cancel action. It switches the application's current tool to
        /// another command, looked up by its GUID, and only traces any failure.
        /// </summary>
        protected void Deactivate()
        {
            if (IsToolActive)
            {
                try
                {
                    m_appContext.CurrentTool = m_appContext.GetCommandItem("{C22579D1-BC17-11D0-8667-0000F8751720}");
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine(e);
                }
            }
        }

        #endregion IFogManualAssignmentToolImpl Methods

        #endregion IFogManualAssignmentToolImpl, IFogManualAssignmentEditorToolListener Methods

        #region Events
        #region evt

        /// <summary>
        /// Subscribes to the selection, stop-editing, undo and redo editor events. OnClicked's
        /// IsToolActive guard keeps this from running twice while the tool is active. A failure is
        /// traced, and the tool then runs without these handlers.
        /// </summary>
        private void RegisterGlobalEventHandlers()
        {
            try
            {
                var events = m_extension.Editor.EditorEvents;
                events.OnSelectionChanged += OnSelectionChanged;
                events.BeforeStopEditing += EditorEvents_BeforeStopEditing;
                events.OnUndo += EditorEvents_OnUndoRedo;
                events.OnRedo += EditorEvents_OnUndoRedo;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e);
            }
        }

        /// <summary>
        /// Mirror of RegisterGlobalEventHandlers, called on deactivation, project change and stop
        /// editing. Any exception is swallowed.
        /// </summary>
        private void UnRegisterGlobalEventHandlers()
        {
            try
            {
                var events = m_extension.Editor.EditorEvents;
                events.OnSelectionChanged -= OnSelectionChanged;
                events.BeforeStopEditing -= EditorEvents_BeforeStopEditing;
                events.OnUndo -= EditorEvents_OnUndoRedo;
                events.OnRedo -= EditorEvents_OnUndoRedo;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// When the session is saved, pending assignments are written first, while editing is still
        /// open. The tool then shuts itself down: it removes the handlers, closes the dialog if it
        /// still has a window, clears the components and resets IsToolActive.
        /// </summary>
        private void EditorEvents_BeforeStopEditing(bool save)
        {
            if (save)
            {
                Assign();
            }
            UnRegisterGlobalEventHandlers();

            if (m_dialog != null && !m_dialog.IsDisposed && !m_dialog.Disposing && m_dialog.IsHandleCreated)
            {
                m_dialog.Close();
            }
            if (AssignmentSources != null)
            {
                AssignmentSources.Clear();
            }
            IsToolActive = false;
        }

        /// <summary>
        /// Undo or redo can change the connection table, so the cached rows are reloaded.
        /// </summary>
        private void EditorEvents_OnUndoRedo()
        {
            UpdateConnectionTableRowCollection();
        }

        /// <summary>
        /// While the tool is active, any selection change not made by this class discards the
        /// pending assignments and the selection.
        /// </summary>
        private void OnSelectionChanged()
        {
            if (!IsToolActive || m_ignoreSelectionEvents)
            {
                return;
            }

            ClearAll();
        }

        /// <summary>
        /// The first time, shows the dialog modeless and owned by the application window; after
        /// that, brings it forward. A missing or disposed dialog is left alone.
        /// </summary>
        protected void ShowFormIfHidden()
        {
            if (m_dialog != null && !m_dialog.IsDisposed && !m_dialog.Disposing)
            {
                if (!m_dialog.Visible)
                {
                    m_dialog.Show(m_appContext.ApplicationWnd);
                }
                else
                {
                    m_dialog.Activate();
                }
            }
        }
        #endregion evt

        #endregion Events

        #region Logic

        /// <summary>
        /// Collects every component in the tree, targets at any depth included, as element to set
        /// of IDs. For example, source S1 of element A with targets T1 and T2 of element B gives
        /// A:{S1}, B:{T1,T2}. Those features are reselected, then components without a matching
        /// feature are dropped. Each step swallows its own exceptions, so a failed reselection does
        /// not prevent the cleanup.
        /// </summary>
        protected virtual void CheckExistingAssimentGroupsAndRestoreSelection()
        {
            Dictionary<IFogElement, HashSet<string>> ids = new Dictionary<IFogElement, HashSet<string>>();
            
            // Declared as null first so the lambda can call itself recursively.
            Action<IManualAssignmentComponentCollection> func = null;
            func = parentGroups =>
                   {
                       foreach(IManualAssignmentComponent assignmentGroup in parentGroups)
                       {
                           HashSet<string> set;
                           if (!ids.TryGetValue(assignmentGroup.Element, out set))
                           {
                               ids[assignmentGroup.Element] = set = new HashSet<string>();
                           }
                           set.Add(assignmentGroup.ID);
                           func(assignmentGroup.AssignmentTargets);
                       }
                   };
            func(AssignmentSources);

            if (ids.Count > 0)
            {
                try
                {
                    RestoreMapSelection(ids);
                }
                catch (Exception) { }
                try
                {
                    RemoveReferencesToDeletedFeatures(ids);
                }
                catch (Exception) {}
            }
        }

        /// <summary>
        /// Queries each element's feature class for the collected IDs and removes every ID it
        /// finds, so each set ends up holding only IDs with no matching row. For example, {A, B, C}
        /// where only A and C exist leaves {B}. Only then is the tree walked and those components
        /// removed.
        /// </summary>
        private void RemoveReferencesToDeletedFeatures(Dictionary<IFogElement, HashSet<string>> ids)
        {
            IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty, string.Empty);

            foreach (var kvp in ids.Where(entry => entry.Value.Count > 0))
            {
                IFogElement element = kvp.Key;
                HashSet<string> elidSet = kvp.Value;
                // One filter serves all elements; only its where clause changes.
                filter.WhereClause = FogQueryConstructor.IdFieldInList(element.Fields.IDField.ESRIName, elidSet);
                using (FOGCursor cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, filter, true))
                {
                    foreach (IRow row in cursor.Rows)
                    {
                        string elid = (string)GdbUtils.GetRowValue(row, element.Fields.IDField.ESRIIndex);
                        if (!string.IsNullOrEmpty(elid))
                        {
                            elidSet.Remove(elid);
                        }
                    }
                }
            }
            CommonUtils.ReleaseComObject(filter);

            if (ids.Any(entry => entry.Value.Count > 0))
            {
                // kill refs
                Action<IManualAssignmentComponentCollection> func = null;
                func = assignmentSources =>
                    {
                        for (int i = 0; i < assignmentSources.Count; i++)
                        {
                            IManualAssignmentComponent component = assignmentSources[i];
                            HashSet<string> set;
                            if (ids.TryGetValue(component.Element, out set) && set.Contains(component.ID))
                            {
                                // i-- keeps the index on the item that moved into the removed
                                // slot. A removed component's targets go with it, so recursion
                                // enters only the components that are kept.
                                assignmentSources.RemoveAt(i--);
                            }
                            else
                            {
                                func(component.AssignmentTargets);
                            }
                        }
                    };
                func(AssignmentSources);
            }
        }

        /// <summary>
        /// Selects each element's features by ID on its layer and skips elements without a layer.
        /// The geo-selection phase is redrawn over the current extent before and after, so both the
        /// old and the new selection repaint.
        /// </summary>
        private void RestoreMapSelection(Dictionary<IFogElement, HashSet<string>> ids)
        {
            var activeView = m_appContext.ActiveView;
            var oldExtent = activeView.Extent;
            activeView.PartialRefresh(ESRI.ArcGIS.Carto.esriViewDrawPhase.esriViewGeoSelection, null, oldExtent);
            foreach (var kvp in ids)
            {
                var featureLayer = kvp.Key.ESRIFeatureLayer;
                if (featureLayer != null)
                {
                    m_appContext.DefaultMapContext.SelectFeatures(
                        featureLayer,
                        kvp.Key.Fields.IDField.ESRIName, 
                        kvp.Value,
                        true);
                }
            }
            activeView.PartialRefresh(ESRI.ArcGIS.Carto.esriViewDrawPhase.esriViewGeoSelection, null, oldExtent);
        }

        /// <summary>
        /// Replaces the layer's selection with the features whose ID is in ids. An empty list, or a
        /// missing element or layer, does nothing. For joined layers, as decided by HasJoint, the
        /// qualified OID and ID field names are used.
        /// </summary>
        protected void SelectAndRefreshById(IFogElement element, IEnumerable<string> ids)
        {
            if (element != null)
            {
                var featureLayer = element.ESRIFeatureLayer;
                if (featureLayer != null)
                {
                    string list = FOGCursor.CreateCommaSeparatedList(ids, true);
                    if (!string.IsNullOrEmpty(list))
                    {
                        bool hasJoint = HasJoint(featureLayer);
                        var oidFieldName = hasJoint ? element.Fields.QualifiedOIDFieldName : element.Fields.OIDFieldName;
                        var idFieldName = hasJoint ? element.Fields.IDField.QualifiedESRIName : element.Fields.IDField.ESRIName;
                        var filter = GdbUtils.CreateQueryFilter(
                            FOGCursor.MakeFieldsList(oidFieldName, idFieldName),
                            string.Format("{0} IN ({1})", idFieldName, list));
                        SelectAndRefresh(featureLayer, filter, false);
                        CommonUtils.ReleaseComObject(filter);
                    }
                }
            }
        }

        /// <summary>
        /// Works like SelectAndRefreshById but filters on object IDs and fetches only the OID
        /// field.
        /// </summary>
        protected void SelectAndRefreshByObjectId(IFogElement element, IEnumerable<int> objectIds)
        {
            if (element != null)
            {
                var featureLayer = element.ESRIFeatureLayer;
                if (featureLayer != null)
                {
                    string list = FOGCursor.CreateCommaSeparatedList(objectIds);
                    if (!string.IsNullOrEmpty(list))
                    {
                        bool hasJoint = HasJoint(featureLayer); 
                        var oidFieldName = hasJoint ? element.Fields.QualifiedOIDFieldName : element.Fields.OIDFieldName;
                        var filter = GdbUtils.CreateQueryFilter(
                            oidFieldName,
                            string.Format("{0} IN ({1})", oidFieldName, list));
                        SelectAndRefresh(featureLayer, filter, false);
                        CommonUtils.ReleaseComObject(filter);
                    }
                }
            }
        }

        /// <summary>
        /// Counts a layer as joined when it exposes IFeatureLayerDefinition2 with a relationship
        /// class set. Every other layer counts as unjoined.
        /// </summary>
        protected static bool HasJoint(ESRI.ArcGIS.Carto.IFeatureLayer featureLayer)
        {
            bool hasJoint = false;
            var definition2 = featureLayer as ESRI.ArcGIS.Carto.IFeatureLayerDefinition2;
            if (definition2 != null)
            {
                hasJoint = definition2.RelationshipClass != null;
            }
            return hasJoint;
        }
        /// <summary>
        /// With append, the matches are added to the current selection; otherwise they replace it.
        /// This layer's geo-selection phase is invalidated over the map extent before and after.
        /// m_ignoreSelectionEvents stays set throughout, so any selection-changed event raised
        /// meanwhile does not clear the pending assignments.
        /// </summary>
        protected void SelectAndRefresh(ESRI.ArcGIS.Carto.IFeatureLayer featureLayer, IQueryFilter queryFilter, bool append)
        {
            if (featureLayer != null)
            {
                m_ignoreSelectionEvents = true;
                try
                {
                    var activeView = m_appContext.ActiveView;
                    var oldExtent = m_appContext.DefaultMapContext.Extent;
                    activeView.PartialRefresh(
                        ESRI.ArcGIS.Carto.esriViewDrawPhase.esriViewGeoSelection,
                        featureLayer, 
                        oldExtent);
                    var selectionOption = append
                                              ? ESRI.ArcGIS.Carto.esriSelectionResultEnum.esriSelectionResultAdd
                                              : ESRI.ArcGIS.Carto.esriSelectionResultEnum.esriSelectionResultNew;
                    m_appContext.DefaultMapContext.SelectFeatures(featureLayer, queryFilter, selectionOption, false);
                    activeView.PartialRefresh(
                        ESRI.ArcGIS.Carto.esriViewDrawPhase.esriViewGeoSelection,
                        featureLayer, 
                        oldExtent);
                }
                finally
                {
                    m_ignoreSelectionEvents = false;
                }
            }
        }

        /// <summary>
        /// Clears the selection of the strategy's element and its targets, repainting the
        /// geo-selection phase around that step, then empties the component tree. Because
        /// m_ignoreSelectionEvents is set, the selection-changed event that ClearAllInternal fires
        /// does not route back into ClearAll.
        /// </summary>
        public void ClearAll()
        {
            try
            {
                m_ignoreSelectionEvents = true;
                var activeView = m_appContext.ActiveView;
                var oldExtent = activeView.Extent;
                activeView.PartialRefresh(ESRI.ArcGIS.Carto.esriViewDrawPhase.esriViewGeoSelection, null, oldExtent);
                ClearAllInternal();
                activeView.PartialRefresh(ESRI.ArcGIS.Carto.esriViewDrawPhase.esriViewGeoSelection, null, oldExtent);
                AssignmentSources.Clear();
            }
            finally
            {
                m_ignoreSelectionEvents = false;
            }
        }

        /// <summary>
        /// Without a strategy, no layer is cleared, but the selection-changed event is still fired.
        /// </summary>
        protected virtual void ClearAllInternal()
        {
            var assignment = CurrentAssignmentStrategy;
            if (assignment != null)
            {
                ClearSelection(assignment.Element);
                foreach(var target in assignment.Targets)
                {
                    ClearSelection(target.Element);
                }
            }
            m_appContext.DefaultMapContext.FireSelectionChangedEvent(); 
        }

        /// <summary>
        /// Skips a null element, and a layer that is not an IFeatureSelection, without a message.
        /// </summary>
        protected void ClearSelection(IFogElement element)
        {
            if(element != null)
            {
                var featureSelection = element.ESRIFeatureLayer as ESRI.ArcGIS.Carto.IFeatureSelection;
                if (featureSelection != null)
                {
                    featureSelection.Clear();
                }
            }
        }

        #region Operations

        #region Assignment

        /// <summary>
        /// An empty tree only clears the map. Otherwise the tree is validated first, then the
        /// dialog's warnings are refreshed and errors checked. Answering No returns with the tree
        /// kept. Writing happens in one workspace edit operation, and any failure aborts it and
        /// shows the exception. ClearAll runs afterwards on success and on failure alike, so a
        /// failed assignment also discards the pending tree.
        /// </summary>
        public void Assign()
        {
            if (AssignmentSources.Count == 0)
            {
                ClearAll();
                return;
            }
            // first, validate all assignments
            Validate();
            // update errors
            m_dialog.UpdateAllWarnings();

            // check if any assignments are already assigned, 
            // and if the user wants to override them by reassigning
            bool checkResult = CheckExistingErrors(AssignmentSources);
            if (checkResult &&
                DialogResult.No ==
                    CommonUtils.ShowMessage(
                        Hwnd,
                        Message, 
                        Resources.WARNING_CAPTION, 
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Exclamation, 
                        MessageBoxDefaultButton.Button1))
            {
                return;
            }
            // if possible, execute assignment
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            var workspaceOperation = FogWorkspaceEditingOperation.Create(Structure.Workspace);
            try
            {
                // start editing
                workspaceOperation.StartEditing();
                // The assigner receives the cached snapshot as its existing rows. The snapshot is
                // reloaded right after, still inside the edit operation.
                ManualAssigner.AllExistingRows = AllConnections;
                ManualAssigner.NewAssignments = ToAssignments(AssignmentSources);
                ManualAssigner.Assign();

                // also update internal connection info
                UpdateConnectionTableRowCollection();
                // stop editing
                workspaceOperation.StopEditing(Resources.MANUAL_ASSIGNMENT_OPERATION);
            }
            catch (Exception ex)
            {
                workspaceOperation.AbortEditing();
                CommonUtils.ShowErrorMessage(Hwnd, ex.ToString());
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            ClearAll();
        }

        /// <summary>
        /// Builds one origin per top-level component that has a connection row and skips the
        /// others. Each origin gets one target per direct child; deeper levels of the tree are not
        /// passed on.
        /// </summary>
        IEnumerable<FogManualAssigner.AssignmentOrigin> ToAssignments(IEnumerable<IManualAssignmentComponent> assignmentCollection)
        {
            List<FogManualAssigner.AssignmentOrigin> assignments = new List<FogManualAssigner.AssignmentOrigin>();
            foreach(var component in assignmentCollection)
            {
                var connectionRow = component.ConnectionRow;
                if (connectionRow != null)
                {
                    var assignment = new FogManualAssigner.AssignmentOrigin(connectionRow)
                                     {
                                         Element = component.Element
                                     };
                    foreach(var target in component.AssignmentTargets)
                    {
                        var connId = target.ConnectionRow;
                        assignment.AddTarget(new FogManualAssigner.AssignmentTarget(connId));
                    }
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }

        /// <summary>
        /// All four inputs are set on every call, because the tree, the strategy and the rows
        /// change between assignments.
        /// </summary>
        private void Validate()
        {
            Validator.AssignmentSources = AssignmentSources;
            Validator.CurrentAssignmentStrategy = CurrentAssignmentStrategy;
            Validator.DatabaseConnections = AllConnections;
            Validator.ConnectionRowDataset = ConnectionRowDataset;
            Validator.ValidateNewAssignments();
        }

        /// <summary>
        /// Returns true as soon as an assigned component, or an assigned target below it, has
        /// errors. It descends only below assigned components, so errors under an unassigned one do
        /// not trigger the prompt. For example, an assigned source with no errors whose assigned
        /// target has one error returns true.
        /// </summary>
        private bool CheckExistingErrors(IEnumerable<IManualAssignmentComponent> assignmentSources)
        {
            foreach (IManualAssignmentComponent assignmentGroup in assignmentSources)
            {
                if (assignmentGroup.ConnectionRow.Assigned)
                {
                    if (assignmentGroup.Errors.Count > 0) return true;

                    if (CheckExistingErrors(assignmentGroup.AssignmentTargets)) return true;
                }
            }
            return false;
        }

        #endregion Assignment

        #region Additional functionality

        /// <summary>
        /// Flashes the feature of the given assignment component on the map.
        /// </summary>
        protected void FlashFeature(IManualAssignmentComponent group)
        {
            try
            {
                IFogElement element = group.Element;
                // Quotes in the ID are doubled for the SQL literal, and a null ID becomes empty.
                // Only the first matching feature is used.
                IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty,
                                                                 string.Format("{0}='{1}'",
                                                                               element.Fields.IDField.ESRIName,
                                                                               (group.ID ?? string.Empty).Replace("'", "''")));
                using (FOGCursor cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, filter, true))
                {
                    if (cursor.GetNext())
                    {
                        // Flashes only when there are both a geometry and a layer. Otherwise it
                        // warns about the empty geometry first, or else about the missing layer.
                        if (!GeometryUtils.IsNullOrEmpty(cursor.CurrentFeature.Shape) && element.ESRIFeatureLayer != null)
                        {
                            m_appContext.DefaultMapContext.FlashFeature(element.ESRIFeatureLayer, cursor.CurrentFeature);
                        }
                        else if (GeometryUtils.IsNullOrEmpty(cursor.CurrentFeature.Shape))
                        {
                            CommonUtils.ShowWarningMessage(Project.OwnerHWnd,
                                                           Resources.ITEM_TO_FLASH_HAS_EMPTY_GEOMETRY);
                        }
                        else if (element.ESRIFeatureLayer == null)
                        {
                            CommonUtils.ShowWarningMessage(Project.OwnerHWnd,
                                                           string.Format(
                                                               Resources.LAYER_FOR_FEATURE_CLASS_NOT_AVAILABLE,
                                                               element.ESRIFeatureClass.AliasName));
                        }
                    }
                }
                CommonUtils.ReleaseComObject(filter);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Called after initialization, assignment, reset and undo or redo, so validation and the
        /// assigner work with current rows.
        /// </summary>
        protected void UpdateConnectionTableRowCollection()
        {
            AllConnections = ConnectionRowDataset.GetConnectionTableRows();
        }

        private IFogConnectionRowDataset ConnectionRowDataset
        {
            get { return Structure.Catchment.ConnectionRowDataset; }
        }

        #endregion Additional functionality

        #endregion Operations

        #endregion Logic

        #region Methods

        /// <summary>
        /// Initializes manual assignment gui components.
        /// </summary>
        public void Initialize()
        {
            // initialize derived classes
            CustomInitialize();

            // first load all existing components from configuration
            ManualAssigner.Initialize();
            // The configuration is loaded only while it holds no groups, so groups kept from an
            // earlier activation are not reloaded.
            if (AssignmentConfiguration.AreaAssignmentGroups.Count == 0)
            {
                AssignmentConfiguration.Load();
            }

            UpdateConnectionTableRowCollection();
        }

        #endregion
    }
}
