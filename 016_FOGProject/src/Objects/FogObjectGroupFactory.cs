/*
 * Holds the object groups that subclasses put into m_objectGroups, links each group to the groups
 * it names, and hands feature creation and change calls to a dataset rows updater that the
 * subclass supplies. Subclasses must fill m_objectGroups before calling Init, because Init
 * resolves the links from that list. Init also builds the updater and subscribes to the editor's
 * stop-editing and undo events, after which every group rechecks its objects. Until Init succeeds,
 * DatasetRowsUpdater is null and Project cannot be read. Dispose(true) disposes the updater,
 * removes the editor subscriptions and empties the group list and routing selection.
 */
using System;
using System.Collections.Generic;

using System.Linq;

using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;



namespace FOG.Project.Objects
{
    /// <summary>
    /// A FOG Object Group Factory.
    /// <seealso cref="FOG.Interfaces.IFogObjectGroupFactory"/>
    /// </summary>
    public abstract class FogObjectGroupFactory : IFogObjectGroupFactory, IDisposable, IFogObjectGroupFactoryEvents
    {
        /// <summary>
        /// FOG Extension.
        /// </summary>
        protected IFogExtension m_extension;
        /// <summary>
        /// Function required by subclasses to instantiate a specific type of dataset rows updater.
        /// </summary>
        /// <returns>A dataset rows updater.</returns>
        protected abstract IFogDatasetRowsUpdater InstantiateDatasetRowsUpdater();
        /// <summary>
        /// Groups of objects.
        /// </summary>
        protected List<IFogObjectGroup> m_objectGroups = new List<IFogObjectGroup>();

        /// <summary>
        /// The group list starts empty here; only the routing selection and the dataset change
        /// events pump are created.
        /// </summary>
        protected FogObjectGroupFactory()
        {
            this.RoutingSelection = new FogRoutingSelectionOids();

            // Listen for events coming from Dataset rows and tables.
            this.DatasetEvents = new FogDatasetChangeEventsPump();
        }

        /// <summary>
        /// The finalizer passes false, so Dispose only marks the object as disposed and touches no
        /// managed members.
        /// </summary>
        ~FogObjectGroupFactory()
        {
            Dispose(false);
        }

        /// <summary>
        /// <see cref="IFogObjectGroupFactory.DatasetRowsUpdater"/>
        /// </summary>
        public IFogDatasetRowsUpdater DatasetRowsUpdater { get; private set; }
        /// <summary>
        /// Creates the FOG object group factory.
        /// </summary>
        /// <param name="project">The CalveNia.</param>
        protected void Init(ICalveNia project)
        {
            // Every exception is only traced. If the updater factory throws, DatasetRowsUpdater
            // stays null and no editor events are subscribed, so later forwarding calls fail.
            try
            {
                m_extension = project.ConfigurationManager.Extension;
                IFogObjectGroup group;
                // Each name in a group's AssociatedGroupNames is looked up with GetGroup, and
                // names with no match are skipped. For example, if group A names "B" and "X" and
                // only B exists, A gains only B.
                foreach (IFogObjectGroup objectGroup in m_objectGroups)
                {
                    foreach (string groupName in objectGroup.AssociatedGroupNames)
                    {
                        group = this.GetGroup(groupName);
                        if (group != null)
                        {
                            objectGroup.AssociatedGroups.Add(group);
                        }
                    }
                }

                // The updater must also implement IFogDatasetRowsUpdaterImpl. If it does not, the
                // cast throws and is caught above, leaving the updater assigned but not
                // initialized and the editor events unsubscribed.
                DatasetRowsUpdater = InstantiateDatasetRowsUpdater();
                ((IFogDatasetRowsUpdaterImpl)DatasetRowsUpdater).Initialize(project);

                // These handlers are removed again in Dispose(true).
                m_extension.Editor.EditorEvents.OnStopEditing += new IFOGEditorEvents_OnStopEditingEventHandler(OnStopEditing);
                m_extension.Editor.EditorEvents.OnUndo += new IFOGEditorEvents_OnUndoEventHandler(OnUndo);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The Disposed flag makes repeated calls do nothing. Managed members are released only
        /// when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (Disposed == false)
            {
                if (disposing == true)
                {
                    // Dispose managed state (managed objects).

                    if (DatasetRowsUpdater != null)
                    {
                        DatasetRowsUpdater.Dispose();
                    }

                    // m_extension is null if Init never ran or failed before its first assignment,
                    // so there is nothing to unsubscribe.
                    if (m_extension != null)
                    {
                        var editorEvents = m_extension.Editor.EditorEvents;
                        if (editorEvents != null)
                        {
                            editorEvents.OnStopEditing -= OnStopEditing;
                            editorEvents.OnUndo -= OnUndo;
                        }
                    }

                    m_extension = null;
                    m_objectGroups.Clear();
                    // From here on, Groups returns null and GetGroup and DisposeAllFogObjects
                    // throw. CheckObjects swallows its error.
                    m_objectGroups = null;
                    if (RoutingSelection != null)
                    {
                        RoutingSelection.Clear();
                    }
                    RoutingSelection = null;
                }

                Disposed = true;
            }
        }

        protected bool Disposed { get; private set; }

        /// <summary>
        /// The save flag is ignored, so groups are rechecked whether the edits were saved or
        /// discarded.
        /// </summary>
        private void OnStopEditing(bool save)
        {
            CheckObjects();
        }

        private void OnUndo()
        {
            CheckObjects();
        }

        /// <summary>
        /// An exception from one group is swallowed and also stops the loop, so the groups after it
        /// are not checked.
        /// </summary>
        private void CheckObjects()
        {
            try
            {
                foreach (IFogObjectGroup objGroup in m_objectGroups)
                {
                    objGroup.CheckObjects();
                }
            }
            catch { }
        }

        /// <summary>
        /// <see cref="IFogObjectGroupFactory.Project"/>
        /// </summary>
        public ICalveNia Project
        {
            get
            {
                // The current project is read through the extension on every access, so this needs
                // m_extension set by Init.
                return m_extension.ProjectRepository.CurrentProject;
            }
        }
        /// <summary>
        /// Get a group of FOG objects.
        /// </summary>
        /// <param name="groupName">The name of the group.</param>
        /// <returns>A group of objects.</returns>
        public IFogObjectGroup GetGroup(string groupName)
        {
            // Names must match exactly, case included. Null is returned when no group matches, and
            // if two groups share a name only the first is found.
            return m_objectGroups.FirstOrDefault(t => t.GroupName == groupName);
        }
        /// <summary>
        /// <see cref="IFogObjectGroupFactory.Groups"/>
        /// </summary>
        public IList<IFogObjectGroup> Groups
        {
            get
            {
                return m_objectGroups;
            }
        }
        /// <summary>
        /// <see cref="IFogObjectGroupFactory.GetTopObject"/>
        /// </summary>
        public virtual IFogObject GetTopObject(IFogObject obj)
        {
            // The default treats every object as its own top object; subclasses may override this.
            return obj;
        }
        /// <summary>
        /// <see cref="IFogObjectGroupFactory.EditAllObjects"/>
        /// </summary>
        /// <param name="showSelectedOnly"></param>
        public void EditAllObjects(bool showSelectedOnly)
        {
            // The form is shown modeless, owned by the project's window, and showSelectedOnly is
            // passed on unchanged.
            FogGroupEditingForm groupEditingForm = new FogGroupEditingForm(Project, showSelectedOnly);
            groupEditingForm.Show(Project.OwnerHWnd);
        }
        /// <summary>
        /// <see cref="IFogObjectGroupFactory.EditAllSelectedObjects"/>
        /// </summary>
        public void EditAllSelectedObjects()
        {
            EditAllObjects(true);
        }
        /// <summary>
        /// <see cref="IFogObjectGroupFactory.OnCreatingFeature"/>
        /// </summary>
        public void OnCreatingFeature(IFeatureBuffer featureBuffer, IFeatureClass featureClass)
        {
            // This depends on Init having created the updater.
            DatasetRowsUpdater.OnCreatingFeature(featureBuffer, featureClass);
        }
        /// <summary>
        /// <see cref="IFogObjectGroupFactory.OnChangingFeature"/>
        /// </summary>
        public void OnChangingFeature(IFeature feature)
        {
            DatasetRowsUpdater.OnChangingFeature(feature);
        }
        /// <summary>
        /// <see cref="IFogObjectGroupFactory.GetGroupControl"/>
        /// </summary>
        public virtual IFogGroupObjectControl GetGroupControl(string groupName)
        {
            // By default no group has a control.
            return null;
        }
        /// <summary>
        /// <see cref="IFogObjectGroupFactory.RoutingSelection"/>
        /// </summary>
        public IFogRoutingSelectionOids RoutingSelection { get; private set; }

        /// <summary>
        /// List to event listeners with objects changed.
        /// </summary>
        /// <seealso cref="IFogObjectGroupFactory.OnFogObjectsChanged"/>
        /// <seealso cref="FogObjectGroupFactory.FireOnFogObjectsChanged"/>
        public event FOGObjectsChanged OnFogObjectsChanged;
        /// <summary>
        /// <see cref="IFogObjectGroupFactory.DatasetEvents"/>
        /// </summary>
        public IFogDatasetChangeEventsPump DatasetEvents { get; private set; }

        public void AddGraphicsToMap(IFogObject objectToRepresentWithGraphics)
        {
        }

        public void RemoveGraphicsFromMap(IFogObject objectHavingGraphicRepresentation)
        {
        }

        public void DisposeAllFogObjects()
        {

            // Each group disposes its own objects, but the groups themselves stay in the list.
            foreach (IFogObjectGroup objGroup in m_objectGroups)
            {
                objGroup.DisposeAllFogObjects();
            }
        }

        /// <summary>
        /// Notifies the listeners that FOG objects have changed.
        /// </summary>
        /// <param name="fogObjects">The changed objects.</param>
        public void FireOnFogObjectsChanged(List<IFogObject> fogObjects)
        {
            // The delegate is copied first so that a handler removed between the null check and
            // the call cannot cause a null invocation.
            FOGObjectsChanged handler = OnFogObjectsChanged;
            if (handler != null)
            {
                handler(fogObjects);
            }
        }
    }
}
