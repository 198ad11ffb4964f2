/*
 * Keeps an in-memory set of FOG objects in step with an ArcGIS feature class, with each object
 * tracking whether it is new, changed or deleted. FOGBaseSpecificObject holds one object's
 * identifiers, description, type and coordinate table, and its setters raise its update flag when
 * a value really changes. FogSpecificObjectCollection fills a dictionary keyed by OID from the
 * feature class in Load and hands out new objects with random temporary OIDs. In Save it writes
 * deletions, then updates, then insertions, and replaces temporary OIDs with the database ones. It
 * also records renamed and deleted IDs so references held by other objects can be rewritten, then
 * raises Changed, while derived classes supply the object factory, ID generation and editor window
 * GUID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;


namespace FOG.Project
{
    /// <summary>
    /// 
    /// </summary>
    public class FOGBaseSpecificObject : Interfaces.IFOGSpecificObject, Interfaces.IDistinguishable
    {
        /// <summary>
        /// Шаблон объекта-набора данных в соответствии со стандартом FOG.
        /// </summary>
        protected Interfaces.IFOGSpecificObjectType m_typeObject;
        /// <summary>
        /// Параметры объекта-набора данных в соответствии со стандартом FOG.
        /// </summary>
        protected Interfaces.IFOGSpecificObjectTable m_table;
        /// <summary>
        /// Идентификатор базового объекта вов всех объектах-наборах данных в соответствии со стандартом FOG.
        /// </summary>
        protected int m_oid;
        /// <summary>
        /// Идентификатор базового объекта.
        /// </summary>
        protected string m_id = "";
        /// <summary>
        /// Глобальный идентификатор базового объекта.
        /// </summary>
        protected string m_guid = "";
        /// <summary>
        /// Описание базового объекта.
        /// </summary>
        protected string m_description = "";
        /// <summary>
        /// Признак "Тогко для чтения"
        /// </summary>
        protected bool m_readOnly = false;
        /// <summary>
        /// Признак наличия обновлений объекта.
        /// </summary>
        protected bool m_isUpdated;
        /// <summary>
        /// Признак удаления объекта.
        /// </summary>
        protected bool m_isDeleted;
        /// <summary>
        /// Public constructor
        /// </summary>
        public FOGBaseSpecificObject() : base()
        {
            // A new object counts as pending insertion until Save writes it; GetObject clears this
            // flag for objects read from the database.
            IsAdd = true;
        }
        #region Implement Interfaces.IDbObject

        /// <summary>
        /// Plain auto-property with no side effects; unlike IsDelete, setting it does not touch the
        /// other flags.
        /// </summary>
        public bool IsAdd
        {
            get;
            set;
        }

        public bool IsUpdate
        {
            get
            {
                // An object also counts as updated when only its coordinate table changed, so both
                // flags must be cleared after a write for this to return false.
                return m_isUpdated || m_table.IsUpdate;
            }
            set
            {
                m_isUpdated = value;
            }
        }

        public bool IsDelete
        {
            get
            {
                return m_isDeleted;
            }
            set
            {
                m_isDeleted = value;
                // Marking an object deleted drops its pending insert and its own update flag, so
                // an object added and deleted before Save is never inserted; the table's update
                // flag is left as it is.
                if (m_isDeleted) {
                    IsAdd = false;
                    m_isUpdated = false;
                }
            }
        }

        #endregion

        #region Implement Interfaces.IDistinguishable

        /// <summary>
        /// 
        /// </summary>
        public int OID
        {
            get
            {
                return m_oid;
            }
            set
            {
                // Setting OID does not mark the object updated; the collection uses it as the
                // dictionary key, so an object already stored must be re-keyed the way Insert does
                // it.
                m_oid = value;
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public string ID
        {
            get
            {
                return m_id;
            }
            set
            {
                // The flag is raised only when the new value differs (ordinal comparison), so
                // assigning the same ID leaves the object clean.
                if (m_id != value)
                {
                    m_id = value;
                    m_isUpdated = true;
                } 
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string GUID
        {
            get
            {
                return m_guid;
            }
            set
            {
                // Same rule as ID: only a real change marks the object updated.
                if (m_guid != value)
                {
                    m_guid = value;
                    m_isUpdated = true;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string Description
        {
            get
            {
                return m_description;
            }
            set
            {
                if (m_description != value)
                {
                    m_description = value;
                    m_isUpdated = true;
                }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return m_readOnly;
            }
            set
            {
                // Toggling ReadOnly also marks the object updated.
                if (m_readOnly != value) {
                    m_readOnly = value;
                    m_isUpdated = true;
                }
            }
        }

        /// <summary>
        /// Вид объекта.
        /// </summary>
        public short RenderingType { get
            {
                // The object's type is stored as the ID of its type template, so reading and
                // writing go through m_typeObject rather than a field of their own.
                return TypeObject.ID;
            }
            set {
                // Writing changes the ID of the template held in m_typeObject in place; the object
                // is marked updated only on a real change.
                if (m_typeObject.ID != value)
                {
                    m_typeObject.ID = value;
                    m_isUpdated = true;
                }
            }
        }

        #endregion

        #region Implement FOGBaseSpecificObject

        /// <summary>
        /// 
        /// </summary>
        public Interfaces.IFOGSpecificObjectType TypeObject
        {
            get
            {
                return m_typeObject;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public Interfaces.IFOGSpecificObjectTable Table
        {
            get
            {
                return m_table;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public virtual Interfaces.IFOGSetOfTabData2D SetOfTabData2D
        {
            get
            {
                // A new instance is built on every read, so changes made to a returned instance
                // are not kept by this object.
                return new FOGSetOfTabData2D();
            }
        }

        #endregion

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Falls back to a placeholder when the ID is null or empty; GetNamesForType relies on
            // this text.
            return !string.IsNullOrEmpty(m_id) ? m_id : "<no name>";
        }
    }

    /// <summary>
    /// 
    /// </summary>
    public abstract class FogSpecificObjectCollection : Interfaces.IFOGSpecificObjectsCollection, Interfaces.IFOGSpecificObjectTypedCollection<Interfaces.IFOGSpecificObject>
    {
        /// <summary>
        /// Name of the feature class, used as the key into m_project.Structure by every database
        /// method; the four names below are its attribute fields.
        /// </summary>
        protected string m_fogFClassName;
        protected string m_fogIDFieldName;
        protected string m_fogGUIDFieldName;
        protected string m_fogTypeFieldName;
        protected string m_fogDescriptionFieldName;

        /// <summary>
        /// Ссылка на набор данных проекта.
        /// </summary>
        protected Interfaces.ICalveNia m_project;
        /// <summary>
        /// Шаблон объектов, входящих в данный класс объектов.
        /// </summary>
        protected Interfaces.IFOGSpecificObjectType m_type;
        /// <summary>
        /// Список объектов. Находится в соответствии списка m_featuresOid
        /// Каждый следющий объект создается конструктором в виде GetObject(feature)
        /// </summary>
        protected Dictionary<int, Interfaces.IFOGSpecificObject> m_objects;

        /// <summary>
        /// Decides whether loaded coordinate tables get a third Z column and whether written
        /// geometry is Z aware; false unless a derived class sets it.
        /// </summary>
        protected bool m_hasZ = false;

        /// <summary>
        /// Pool of free IDs from GetFreeIDs; GetFreeID sets each slot to null as it hands that name
        /// out.
        /// </summary>
        protected IList<string> m_generatedNames;
        /// <summary>
        /// Updater of references to object' id in other objects
        /// </summary>
        private Project.Structure.ForeignReferencesUpdater<string> m_refUpdater;
        /// <summary>
        /// Событие о том, что в коллекции объектов что-то произошло.
        /// </summary>
        private Interfaces.SpecificObjectChanged aeh;
        /// <summary>
        /// Событие о том, что в коллекции объектов что-то произошло.
        /// </summary>
        public event Interfaces.SpecificObjectChanged Changed
        {
            add
            {
                // Lock-free subscribe: the handler is combined with a snapshot of the delegate and
                // published only if no other thread replaced aeh meanwhile; otherwise the loop
                // retries with the value CompareExchange returned.
                Interfaces.SpecificObjectChanged olHandler = aeh;
                Interfaces.SpecificObjectChanged newHandler;
                Interfaces.SpecificObjectChanged curHandler;

                do
                {
                    curHandler = olHandler;
                    newHandler = (Interfaces.SpecificObjectChanged)Delegate.Combine(curHandler, value);
                    olHandler = System.Threading.Interlocked.CompareExchange(ref aeh, newHandler, curHandler);
                } while (olHandler != curHandler);
            }
            remove
            {
                Interfaces.SpecificObjectChanged olHandler = aeh;
                Interfaces.SpecificObjectChanged newHandler;
                Interfaces.SpecificObjectChanged curHandler;

                do
                {
                    curHandler = olHandler;
                    // Same retry loop for unsubscribe; removing a handler that was never added
                    // leaves the delegate unchanged.
                    newHandler = (Interfaces.SpecificObjectChanged)Delegate.Remove(curHandler, value);
                    olHandler = System.Threading.Interlocked.CompareExchange(ref aeh, newHandler, curHandler);
                } while (olHandler != curHandler);
            }
        }
        #region Constructor, Destructor

        /// <summary>
        /// Конструктор класса FogSpecificObjectCollection.
        /// </summary>
        /// <param name="project"></param>
        public FogSpecificObjectCollection(Interfaces.ICalveNia project)
        {
            m_project = project;
            // Starts empty; Load must be called to read existing objects from the database.
            m_objects = new Dictionary<int, Interfaces.IFOGSpecificObject>();
        }

        #endregion
        #region Implement IFOGSpecificObjectsCollection

        public bool IsAdd
        {
            get {
                // True when any object is pending insertion, which makes Save run Insert.
                foreach (var dbObj in m_objects.Values)
                {
                    if (dbObj.IsAdd)
                        return true;
                }
                return false;
            }
        }

        public bool IsUpdate
        {
            get {
                foreach (var dbObj in m_objects.Values)
                {
                    // Objects still pending insertion are excluded because Insert writes them in
                    // full; only rows already in the database need Update.
                    if (dbObj.IsUpdate && !dbObj.IsAdd)
                        return true;
                }
                return false;
            }
        }

        public bool IsDelete
        {
            get
            {
                foreach (var dbObj in m_objects.Values)
                {
                    // Includes objects marked with Delete(oid) that are still waiting for Save to
                    // remove them.
                    if (dbObj.IsDelete)
                        return true;
                }
                return false;
            }
        }

        public bool IsExistChanges
        {
            get {
                return IsAdd || IsUpdate || IsDelete;
            }
        }

        public int Count
        {
            get {
                // Counts deleted objects too until Save removes them, while GetItems skips them.
                return m_objects.Count;
            }
        }

        public IEnumerable<Interfaces.IFOGSpecificObject> GetItems()
        {
            // Lazy iterator: items are produced during enumeration, so adding or removing objects
            // before enumeration ends makes the dictionary throw.
            foreach (Interfaces.IFOGSpecificObject section in m_objects.Values)
            {
                if (section.IsDelete) {
                    continue;
                }
                yield return section;
            }
        }
        public IEnumerable<Interfaces.IFOGSpecificObject> GetItems(short type)
        {
            foreach (Interfaces.IFOGSpecificObject section in m_objects.Values)
            {
                // Filters by type as well as deletion; a type with no objects yields nothing.
                if (section.IsDelete ||
                    section.RenderingType != type) {
                    continue;
                }
                yield return section;
            }
        }

        public IDictionary<int,string> GetListNames()
        {
            Dictionary<int, string> res = new Dictionary<int, string>();
            foreach (var section in GetItems())
            {
                // Keyed by OID with a fallback label for an empty ID; this label differs from the
                // one ToString gives, which GetNamesForType uses.
                res[section.OID] = section.ID.Length > 0 ? section.ID : "No name";
            }
            return res;
        }

        public IEnumerable<string> GetExistingIds()
        {
            // Case-insensitive set, so IDs that differ only in letter case count once.
            HashSet<string> result = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
            // IDs come straight from the feature class rather than from m_objects, so unsaved new
            // objects and renames are missing, and rows marked deleted in memory are still
            // present.
            if (m_project == null) {
                throw new Exception("Project is null");
            }
            Interfaces.IFogElement fogElement = m_project.Structure[m_fogFClassName];
            if (fogElement == null) {
                throw new Exception("Time series element is null");
            }
            int index = fogElement.Fields.FindESRIIndex(m_fogIDFieldName);
            if (index < 0) {
                throw new Exception("Time serie id field is not found");
            }
            // Search cursor with no filter walks every row; the using block releases the cursor
            // even when reading a value throws.
            using (Common.FOGCursor featureCursor = Common.FOGCursor.MakeSearchCursor(fogElement.ESRIFeatureClass, null, true)) {
                foreach (IFeature feature in featureCursor.Features)
                {
                    string id = Common.GdbUtils.GetRowValue(feature, index) as string;
                    // Null and empty IDs are skipped.
                    if (!String.IsNullOrEmpty(id) && !result.Contains(id)) {
                        result.Add(id);
                    }
                }
            }
            return result;
        }

        public IDictionary<int, string> GetNamesForType(short type)
        {
            Dictionary<int, string> res = new Dictionary<int, string>();
            foreach (Interfaces.IFOGSpecificObject section in GetItems(type))
            {
                res[section.OID] = section.ToString();
            }
            return res;
        }
        public Interfaces.IFOGSpecificObjectType TypeObject
        {
            get { return m_type; }
        }
        public bool IsExistOID(int oid)
        {
            return m_objects.ContainsKey(oid);
        }

        /// <summary>
        /// Uses exact, case-sensitive comparison and also matches objects marked deleted, unlike
        /// GetExistingIds, which ignores case.
        /// </summary>
        public bool IsExistID(string id)
        {
            foreach (var crs in m_objects.Values)
            {
                if (crs.ID == id) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Checks a rename: true only when an object with a different OID already has this ID.
        /// </summary>
        public bool IsExistAnotherID(int oid, string id)
        {
            foreach (var crs in m_objects.Values)
            {
                if (crs.OID != oid && crs.ID == id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first match in dictionary order, or -1; -1 cannot clash with an OID from
        /// GetNewRandomNumber, which yields non-negative values.
        /// </summary>
        public int FindOidById(string id)
        {
            foreach (var crs in m_objects.Values)
            {
                if (crs.ID == id)
                {
                    return crs.OID;
                }
            }
            return -1;
        }
        /// <summary>
        /// Exact match here, while Get(string) ignores case; -1 when not found.
        /// </summary>
        public int FindOIDByGUID(string guid)
        {
            foreach (var crs in m_objects.Values)
            {
                if (crs.GUID == guid)
                {
                    return crs.OID;
                }
            }
            return -1;
        }


        public int Add()
        {
            // Falls back to type 1 when no template is set, otherwise uses the template's default
            // type.
            int type = m_type == null ? 1 : m_type.Default;
            return Add((short)type);
        }

        public int Add(Interfaces.IFOGSpecificObject section)
        {
            if (section != null)
            {
                // An OID already in use gets a new random one so the existing entry is kept;
                // callers must use the returned OID.
                if (m_objects.ContainsKey(section.OID))
                {
                    section.OID = GetNewRandomNumber();
                }
                section.IsAdd = true;
                m_objects[section.OID] = section;
                return section.OID;
            }
            return -1;
        }
        public int Add(short type)
        {
            // The derived class creates the object; the setters below raise its update flag, which
            // the last assignment clears.
            Interfaces.IFOGSpecificObject fOGSpecificObject = CreateSpecificObject();
            fOGSpecificObject.GUID = Common.CommonUtils.CreateGUID();
            fOGSpecificObject.OID = GetNewRandomNumber();
            fOGSpecificObject.ID = GenerateSpecificObjectID();
            fOGSpecificObject.RenderingType = type;
            // The innermost assignment runs first: IsAdd becomes true, and its negation, false, is
            // stored in IsDelete and then IsUpdate, clearing the flag the ID and GUID setters
            // raised. The table's own update flag is not touched.
            fOGSpecificObject.IsUpdate = fOGSpecificObject.IsDelete = !(fOGSpecificObject.IsAdd = true);
            return Add(fOGSpecificObject);
        }

        public Interfaces.IFOGSpecificObject Get(int oid)
        {
            Interfaces.IFOGSpecificObject fOGSpecificObject;
            // Returns null when the OID is unknown; deleted objects are still returned until Save.
            m_objects.TryGetValue(oid, out fOGSpecificObject);
            return fOGSpecificObject;
        }
        public Interfaces.IFOGSpecificObject Get(string guid)
        {
            foreach (var fOGSpecificObject in m_objects.Values) {
                // GUIDs are matched ignoring case.
                if (String.Equals(fOGSpecificObject.GUID, guid, StringComparison.OrdinalIgnoreCase)) {
                    return fOGSpecificObject;
                }
            }
            return null;
        }

        public bool Delete(int oid)
        {
            Interfaces.IFOGSpecificObject fOGSpecificObject;
            // Only marks the object; the row and the dictionary entry are removed in Save. Returns
            // true whether or not the OID was found.
            if (m_objects.TryGetValue(oid, out fOGSpecificObject)) {
                fOGSpecificObject.IsDelete = true;
            }
            return true;
        }
        public bool Load()
        {
            if (m_project != null) {
                try {
                    // The dictionary is emptied first, so a failure part-way leaves it empty or
                    // partly filled and Load returns false.
                    m_objects.Clear();
                    Interfaces.IFogElement fogElement = m_project.Structure[m_fogFClassName];
                    using (Common.FOGCursor featureCursor = Common.FOGCursor.MakeSearchCursor(fogElement.ESRIFeatureClass, null, true)) {
                        Interfaces.IFOGSpecificObject fOGSpecificObject = null;
                        foreach (var feature in featureCursor.Features)
                        {
                            // Each feature is turned into an object by the overridable GetObject
                            // and keyed by its database OID.
                            fOGSpecificObject = GetObject(fogElement, feature);
                            m_objects[fOGSpecificObject.OID] = fOGSpecificObject;
                        }
                    }
                    return true;
                }
                catch (Exception)
                {
                }
            }
            return false;
        }


        public virtual bool Save()
        {
            // A new updater is created for every Save, so renames and deletions collected by a
            // failed Save are not carried into the next one.
            m_refUpdater = new Structure.ForeignReferencesUpdater<string>(m_project.Structure[m_fogFClassName]);
            try {
                bool hasChanges = false;
                // Delete runs first so deleted objects leave m_objects before Update and Insert
                // walk it; each flag is read again after the previous phase, so a phase runs only
                // if work remains.
                if (this.IsDelete) {
                    Delete();
                    hasChanges = true;
                }
                if (this.IsUpdate) {
                    Update();
                    hasChanges = true;
                }
                if (this.IsAdd) {
                    Insert();
                    hasChanges = true;
                }
                // References are updated and listeners notified only when at least one phase ran.
                // A phase that fails passes its exception on, so false is returned when a write
                // failed part-way.
                if (hasChanges) {
                    // Rewrites the foreign references collected by Delete and Update, then raises
                    // Changed.
                    m_refUpdater.UpdateReferences();
                    ObjectChanged();
                }
                return true;
            }
            catch (Exception)
            {
            }
            // Reached only after an exception; on success the updater is kept until the next Save
            // replaces it.
            m_refUpdater = null;
            return false;
        }
        private string m_dockableWindowUid;

        protected abstract string CreateEditorDocableWindowGuid();

        public IDockableWindow EditorDockableWindow
        {
            get {
                try {
                    // The window GUID comes from the derived class once and is then cached; the
                    // window is looked up through the application, which must implement
                    // IDockableWindowManager. Any failure yields null.
                    UID uid = new UIDClass() { Value = GetEditorDocableWindowGuid() };
                    return ((IDockableWindowManager)m_project.Structure.Extension.Application).GetDockableWindow(uid);
                }
                catch (Exception)
                {
                }
                return null;
            }
        }
        private string GetEditorDocableWindowGuid()
        {
            // Lazy cache: CreateEditorDocableWindowGuid is called again only while the stored
            // value is null or empty.
            return !string.IsNullOrEmpty(m_dockableWindowUid) ? m_dockableWindowUid : (m_dockableWindowUid = CreateEditorDocableWindowGuid());
        }

        public Interfaces.IFogSpecificDatasetEditor Editor
        {
            get
            {
                try
                {
                    IDockableWindow dockableWindow = EditorDockableWindow;
                    // The editor is the user data attached to the dockable window; a missing
                    // window or failed lookup yields null.
                    return Common.ArcGisSystem.DockableWindowExtension.GetUserData<Interfaces.IFogSpecificDatasetEditor>(dockableWindow);
                }
                catch (Exception)
                {
                }
                return null;
            }
        }


        public Interfaces.IFogSpecificDatasetEditor ModalEditor
        {
            get
            {
                try
                {
                    Interfaces.IFogSpecificDatasetEditor editor = null;
                    return editor;
                }
                catch (Exception)
                {
                }
                return null;
            }
        }



        #endregion
        #region Generate

        protected int GetNewRandomNumber()
        {
            int value = 0;
            int maxTimer = 100000;
            int timer = 0;
            // Seeded from the clock's ticks cast to int; the OID set is checked on each draw.
            System.Random randomizer = new System.Random((int)DateTime.Now.Ticks);
            try {
                // Draws until a value not already used as a key appears, giving up after 100000
                // tries and returning the last draw. Random.Next returns values from 0 up to
                // int.MaxValue - 1, so the result is never negative.
                do {
                    value = randomizer.Next();
                    ++timer;
                }
                while (IsExistOID(value) && timer < maxTimer);
            }
            catch (Exception) {
            }
            return value;
        }

        protected abstract string GenerateSpecificObjectID();

        #endregion

        #region Work with DB

        protected void Delete()
        {
            if (m_project != null) {
                try {
                    Interfaces.IFogElement fogElement = m_project.Structure[m_fogFClassName];
                    // Update cursor over all rows, so each stored ID is read and the row deleted
                    // in the same pass.
                    using (Common.FOGCursor featureCursor = Common.FOGCursor.MakeUpdateCursor(fogElement.ESRIFeatureClass, null))
                    {
                        Interfaces.IFOGSpecificObject fOGSpecificObject;
                        string refIdOnDelete;
                        foreach (var feature in featureCursor.Features)
                        {
                            // Only rows whose OID is in memory and flagged deleted are touched;
                            // other rows pass through unchanged.
                            if (m_objects.TryGetValue(feature.OID, out fOGSpecificObject) && fOGSpecificObject.IsDelete)
                            {
                                refIdOnDelete = (string)Common.GdbUtils.GetRowValue(feature, fogElement.Fields.FindESRIIndex(m_fogIDFieldName));
                                // The stored ID is recorded as a deleted reference, since other
                                // objects refer to the value saved in the database.
                                if (refIdOnDelete != null) {
                                    m_refUpdater.AddDeletedValue(refIdOnDelete);
                                }
                                featureCursor.DeleteCurrent();
                                // Removing from m_objects here works because the loop walks the
                                // cursor, not the dictionary.
                                m_objects.Remove(feature.OID);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                // Second pass for deleted objects that had no matching row, such as ones added and
                // deleted before any Save. A copy is iterated because removing entries while
                // enumerating the dictionary throws.
                var allCrss = new List<Interfaces.IFOGSpecificObject>(m_objects.Values);
                foreach (var crs in allCrss) { 
                    if (crs.IsDelete) {
                        m_objects.Remove(crs.OID);
                    }
                }
            }
        }
        protected void Insert()
        {
            if (m_project != null) {
                try {
                    Interfaces.IFogElement fogElement = m_project.Structure[m_fogFClassName];
                    IFeatureClass featureClass = fogElement.ESRIFeatureClass;
                    using (Common.FOGCursor featureCursor = Common.FOGCursor.MakeInsertCursor(featureClass))
                    {
                        // Copied first because each inserted object is re-keyed in m_objects
                        // inside the loop.
                        List<Interfaces.IFOGSpecificObject> theValues = new List<Interfaces.IFOGSpecificObject>(m_objects.Values);
                        IFeatureBuffer featureBuffer;
                        foreach (var section in theValues)
                        {
                            if (section.IsAdd)
                            {
                                featureBuffer = Common.GdbUtils.CreateFeatureBuffer(featureClass);
                                SetObject(fogElement, featureBuffer, section);
                                // The database assigns the real OID; the temporary random key is
                                // removed and the object is stored again under the new one.
                                int newOid = featureCursor.InsertFeature(featureBuffer);
                                m_objects.Remove(section.OID);
                                section.OID = newOid;
                                // All three flags are cleared, including the table's, since
                                // IsUpdate also reads the table flag; PostInsertAction then sees
                                // the object with its database OID.
                                section.IsUpdate = section.IsAdd = section.Table.IsUpdate = false;
                                m_objects[section.OID] = section;
                                PostInsertAction(section);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
        protected void Update()
        {
            try {
                // Walks every row and writes only those whose in-memory object is flagged updated.
                Interfaces.IFogElement fogElement = m_project.Structure[m_fogFClassName];
                using (Common.FOGCursor featureCursor = Common.FOGCursor.MakeUpdateCursor(fogElement.ESRIFeatureClass, null))
                {
                    Interfaces.IFOGSpecificObject section;
                    string oldValue;
                    foreach (var feature in featureCursor.Features)
                    {
                        if (m_objects.TryGetValue(feature.OID, out section) && section.IsUpdate) {
                            // The stored ID is read before SetObject overwrites the row so a
                            // rename can be recorded, e.g. a row holding CS001 whose object now
                            // says CS010 gives AddNewValue("CS001", "CS010").
                            oldValue = (string)Common.GdbUtils.GetRowValue(feature, fogElement.Fields.FindESRIIndex(m_fogIDFieldName));
                            // The feature is filled in place through its buffer interface and
                            // written by UpdateCurrent below.
                            SetObject(fogElement, (IFeatureBuffer)feature, section);
                            if (oldValue != null && !string.Equals(oldValue, section.ID)) {
                                m_refUpdater.AddNewValue(oldValue, section.ID);
                            }
                            featureCursor.UpdateCurrent();
                            section.IsUpdate = false;
                            // Both flags must be cleared or IsUpdate would still report the object
                            // as changed.
                            section.Table.IsUpdate = false;
                            PostUpdateAction(section);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion        

        #region Set Get

        /// <summary>
        /// Empty hooks for derived classes, called after each object is written and its flags are
        /// cleared.
        /// </summary>
        protected virtual void PostInsertAction(Interfaces.IFOGSpecificObject section)
        {
        }
        protected virtual void PostUpdateAction(Interfaces.IFOGSpecificObject section)
        {
        }

        /// <summary>
        /// Writes ID, type, GUID and description to their named fields and rebuilds the shape from
        /// the coordinate table.
        /// </summary>
        protected virtual void SetObject(Interfaces.IFogElement fogElement, IFeatureBuffer featureBuffer, Interfaces.IFOGSpecificObject section)
        {
            fogElement.SetRowValue(featureBuffer, m_fogIDFieldName, section.ID);
            fogElement.SetRowValue(featureBuffer, m_fogTypeFieldName, section.RenderingType);
            fogElement.SetRowValue(featureBuffer, m_fogGUIDFieldName, section.GUID);
            fogElement.SetRowValue(featureBuffer, m_fogDescriptionFieldName, section.Description);
            featureBuffer.Shape = CreateGeometry(section, m_hasZ);
        }

        protected virtual Interfaces.IFOGSpecificObject GetObject(Interfaces.IFogElement fogElement, IFeature feature)
        {
            // Fields are copied through the setters, which raise update flags; the flags are
            // cleared at the end so a freshly loaded object is clean.
            Interfaces.IFOGSpecificObject section = CreateSpecificObject();
            section.OID = feature.OID;
            section.ID = Convert.ToString(fogElement.GetRowValue(feature, m_fogIDFieldName));
            section.GUID = Convert.ToString(fogElement.GetRowValue(feature, m_fogGUIDFieldName));
            // A null type value falls back to the template's default; Convert.ToInt16 throws for
            // values outside the short range, which ends Load with false.
            section.RenderingType = Convert.ToInt16(fogElement.GetRowValue(feature, m_fogTypeFieldName) ?? TypeObject.Default);
            section.Description = Convert.ToString(fogElement.GetRowValue(feature, m_fogDescriptionFieldName));
            // The shape is cast to a point collection; a shape that is not one makes FillTable
            // throw.
            FillTable(feature.Shape as IPointCollection, section);
            section.Table.IsUpdate = false;
            section.IsAdd = false;
            section.IsUpdate = false;
            section.IsDelete = false;
            return section;
        }

        protected virtual void ObjectChanged()
        {
            // Handlers are called with no arguments; nothing happens when no one has subscribed.
            if (aeh != null) {
                aeh();
            }
        }

        protected virtual void FillTable(IPointCollection pointCollection, Interfaces.IFOGSpecificObject crosssection)
        {
            bool isZAware = ((IZAware)pointCollection).ZAware;
            // The column count follows m_hasZ, not the geometry: a Z-aware shape loads as two
            // columns when m_hasZ is false, and a shape without Z loads as three columns with Z
            // left at 0.
            int columnCount = m_hasZ ? 3 : 2;
            crosssection.Table.Clear();
            crosssection.Table.ColumnCount = columnCount;
            for (int index = 0; index < pointCollection.PointCount; ++index) {
                double[] coordinates = new double[columnCount];
                IPoint point = pointCollection.get_Point(index);
                // Coordinates are rounded to six decimals, e.g. 1.23456789 becomes 1.234568;
                // Math.Round rounds exact midpoints to even.
                coordinates[0] = CheckDouble(point.X);
                coordinates[1] = CheckDouble(point.Y);
                if (isZAware && m_hasZ) {
                    coordinates[2] = CheckDouble(point.Z);
                }
                crosssection.Table.Add(coordinates);
            }
        }

        protected abstract Interfaces.IFOGSpecificObject CreateSpecificObject();

        #endregion

        #region Local functions

        /// <summary>
        /// 
        /// </summary>
        /// <param name="zAware"></param>
        /// <param name="crosssection"></param>
        /// <returns></returns>
        protected virtual IGeometry CreateGeometry(Interfaces.IFOGSpecificObject crosssection, bool zAware)
        {
            IGeometry shape = null;
            // Builds a multipoint in the feature class's spatial reference from the table rows.
            Interfaces.IFOGSpecificObjectTable table = crosssection.Table;
            try {
                if (m_project != null) {
                    ISpatialReference spatialReference = m_project.Structure[m_fogFClassName].ESRISpatialReference;
                    List<IPoint> points = new List<IPoint>();
                    for (int index = 0; index < table.RowCount; ++index) {
                        double[] coordinates = table.Get(index);
                        IPoint p = null;
                        // Two-column rows get Z = 0 when a Z-aware shape is wanted; three-column
                        // rows always become 3D points; rows of any other length are skipped.
                        if (coordinates.Length == 2) {
                            if (zAware) {
                                p = Common.GeometryUtils.CreatePoint3D(coordinates[0], coordinates[1], 0, spatialReference);
                            }
                            else {
                                p = Common.GeometryUtils.CreatePoint(coordinates[0], coordinates[1], spatialReference);
                            }
                        }
                        else if (coordinates.Length == 3)
                        {
                            p = Common.GeometryUtils.CreatePoint3D(coordinates[0], coordinates[1], coordinates[2], spatialReference);
                        }
                        if (p != null) {
                            points.Add(p);
                        }
                    }
                    // The Z flag is set on the finished shape to match zAware before it is
                    // projected to the class's spatial reference.
                    shape = Common.GeometryUtils.CreateMultipoint(points);
                    ((IZAware)shape).ZAware = zAware;
                    Common.GeometryUtils.Project(shape, spatialReference);
                    points.Clear();
                }
            }
            catch (Exception)
            {
                // Any failure while building yields an empty multipoint instead; with no project,
                // both paths give null.
                shape = CreateEmptyGeometry(zAware);
            }
            return shape;
        }

        protected IGeometry CreateEmptyGeometry(bool zAware)
        {
            IGeometry geometry = null;
            if (m_project != null)
            {
                // Returns null when there is no project, otherwise an empty multipoint that is
                // made Z aware on request.
                geometry = Common.GeometryUtils.CreateEmptyGeometry(esriGeometryType.esriGeometryMultipoint, m_project.Structure[m_fogFClassName].ESRISpatialReference);
                if (zAware) {
                    Common.GeometryUtils.MakeZAware(geometry);
                }
            }
            return geometry;
        }

        protected double CheckDouble(double value)
        {
            // Six decimals is the precision kept for every loaded coordinate.
            int digits = 6;
            return Math.Round(value, digits);
        }

        /// <summary>
        /// <!-- GetFreeID *************************************** -->
        /// <discription> Определяеn свободный индекс </discription>
        /// <ret> индекс</ret>
        /// </summary>
        protected string GetFreeID(string prefix, int StartID)
        {
            string res = null;
            // Hands out the first cached name still present and nulls its slot, so each pooled
            // name is returned once. Pooled names are returned whatever prefix and start a later
            // call passes.
            if (m_generatedNames != null && m_generatedNames.Count > 0)
            {
                for (int i = 0; i < m_generatedNames.Count; i++)
                {
                    res = m_generatedNames[i];
                    if (!String.IsNullOrEmpty(res)) {
                        m_generatedNames[i] = null;
                        return res;
                    }
                }
            }
            // When the pool is empty or used up, 15 new names are computed and the first is
            // returned at once. Example: prefix CS, start 1 and busy numbers 1 and 2 give CS003 to
            // CS017; this call returns CS003 and later calls take CS004 onward.
            m_generatedNames = GetFreeIDs(prefix, StartID, 15);
            res = m_generatedNames[0];
            m_generatedNames[0] = null;
            return res;
        } // end of GetFreeID

        /// <summary>
        /// <!-- GetFreeIDs *************************************** -->
        /// <discription> Определяеn свободные индексы </discription>
        /// <ret> индексы</ret>
        /// </summary>
        protected IList<string> GetFreeIDs(string prefix, int StartID, int iCount)
        {
            // Numbers already used by in-memory objects and by stored rows are gathered; names are
            // then built from the lowest free numbers at or above StartID.
            var busyIndexes = new List<int>();
            // обойти все объекты и создать список занятых номеров
            try {
                string objectIdText, existingIdText = null;
                int suffixStart, number;
                foreach (var aggregation in m_objects.Values)
                {
                    objectIdText = aggregation.ID;
                    // Matching ignores case. The text after the prefix is cut at the first
                    // underscore, e.g. prefix CS and ID cs012_b give 12; an underscore right after
                    // the prefix leaves no number, and zero or non-numeric parts are ignored.
                    if (objectIdText.StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
                    {
                        objectIdText = objectIdText.Substring(prefix.Length);
                        suffixStart = objectIdText.IndexOf("_");
                        if (suffixStart > 0)
                            objectIdText = objectIdText.Substring(0, suffixStart);
                        if (int.TryParse(objectIdText, out number) && number > 0 && !busyIndexes.Contains(number))
                        {
                            busyIndexes.Add(number);
                        }
                    }
                }
                //--- In Proj
                foreach (string existingId in GetExistingIds())
                {
                    // Stored IDs are added too, so names saved in the database but renamed or
                    // deleted in memory stay taken.
                    existingIdText = existingId;
                    if (existingIdText.StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
                    {
                        existingIdText = existingIdText.Substring(prefix.Length);
                        suffixStart = existingIdText.IndexOf("_");
                        if (suffixStart > 0)
                            existingIdText = existingIdText.Substring(0, suffixStart);
                        if (int.TryParse(existingIdText, out number) && number > 0 && !busyIndexes.Contains(number))
                        {
                            busyIndexes.Add(number);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Any exception while scanning is swallowed, so names are then built from whatever
            // numbers were collected.
            busyIndexes.Sort();
            int i = 0;
            int j = StartID;
            var list = new List<string>(iCount);
            while (i < iCount)
            {
                // Numbers are zero-padded to three digits, e.g. 7 gives CS007 while 1234 stays
                // CS1234; busy numbers are skipped until iCount names exist.
                if (!busyIndexes.Contains(j)) { i++; list.Add(prefix + j.ToString("000")); }
                j++;
            }
            return list;
        } // end of GetFreeIDs

        #endregion

    } // end of FogSpecificObjectCollection

}// end of name space
