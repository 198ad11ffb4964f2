using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using Evdania.Extran.Database;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using Evdania.Business.Framework.Properties;
using Evdania.Extran.Database.Migration;

namespace Evdania.Business.Framework
{
    /// <summary>
    /// Verwaltet eine Extran-Datei
    /// </summary>
    public abstract partial class EvdaniaSystem : IDisposable
    {
        #region Member
        private bool m_bIsGips = false;
        public bool IsGips
        {
            get
            {
                return m_bIsGips;
            }
            set
            {
                m_bIsGips = value;
                // The validator gets its own copy of the flag, so it must be updated on every set.
                Validator.IsGips = value;
            }
        }

        private Validator m_Validator;

        /// <summary>
        /// Die zuletzt verwendete Programmversion
        /// </summary>
        private string programmVersion;

        private string m_strOldProgramVersion = "";

        /// <summary>
        /// Die vorherige Version
        /// </summary>
        /// <returns>Die vorherige Version. Bei kleiner Gips 7.1 wird immer 7.1 geliefert.</returns>
        public Version OldProgramVersion
        {
            get
            {
                // Only the first two dot-separated parts are read. For example "7.3.2" gives 7.3.
                // An empty or one-part version string, or a part that is not an integer, falls
                // back to 7.1, because the parse error is swallowed.
                string[] versionParts = m_strOldProgramVersion.Split('.');
                Version vP = new Version(7, 1);

                try
                {
                    if (versionParts.Length > 1)
                    {
                        // Nur die beiden ersten Versionsteile sind wichtig
                        int major = int.Parse(versionParts[0]);
                        int minor = int.Parse(versionParts[1]);
                        vP = new Version(major, minor);
                    }
                }
                catch
                {
                }

                return vP;
            }
        }

        /// <summary>
        /// Legt fest, ob die Modelldatenbank aus einer Modelldatenbank geladen wird oder aus GIPS oder aus Results (=false)
        /// </summary>
        private bool m_FromModelDatabase = false;

        /// <summary>
        /// Die Version der aktuellen Datenbank
        /// </summary>
        private static readonly int DBVersion = 632;

        /// <summary>
        /// Die Datenbankversion für Ergebnisdateien
        /// </summary>
        private static readonly int DBVersionReport = 620;

        /// <summary>
        /// Zeigt an, ob die Modelldatenbank schon in den Arbeitsspeicher geladen wurde
        /// </summary>
        private bool modelDatabaseLoaded = false;

        /// <summary>
        /// Zeigt an, ob das System beim Öffnen geändert wurde
        /// </summary>
        private bool m_ChangedWhileOpening = false;

        public int? dbVersionOld;

        public ShowFunction ShowObjectDialogFunction;

        public ShowModalFunction ShowObjectModalDialogFunction;

        public ShowTableFunction ShowObjectTableFunction;

        public ShowFunction ShowObjectTableHelpFunction;

        public GetViewFunction GetView;

        /// <summary>
        /// Wird ausgelöst, wenn neue Objekte der Liste hinzugefügt werden
        /// </summary>
        public event EntityListChangedEventHandler AddingEntity;

        /// <summary>
        /// Wird ausgelöst, wenn Objekte aus der Liste gelöscht werden
        /// </summary>
        public event EntityListChangedEventHandler DeletingEntity;

        /// <summary>
        /// Wird ausgelöst, wenn Objekte aus der Liste gelöscht wurden.
        /// In diesem Schritt sind die Referenzbeziehungen schon aufgelöst
        /// </summary>
        public event EntityListChangedEventHandler DeletedEntity;

        /// <summary>
        /// Wird ausgelöst, wenn der Import beginnt
        /// </summary>
        public event ImportEventHandler ImportStartet;

        /// <summary>
        /// Wird ausgelöst, wenn der Import beendet ist
        /// </summary>
        public event ImportEventHandler ImportBeendet;

        /// <summary>
        /// Löst das Ereignis ImportStartet aus
        /// </summary>
        public void NotifyImportStartet()
        {
            if (ImportStartet != null)
                ImportStartet(this);
        }

        /// <summary>
        /// Löst das Ereignis ImportBeendet aus
        /// </summary>
        public void NotifyImportBeendet()
        {
            if (ImportBeendet != null)
                ImportBeendet(this);
        }

        /// <summary>
        /// Löst das Ereignis AddingEntity aus
        /// </summary>
        /// <param name="entityId">ID des Objektes, welches hinzugefügt wird</param>
        public void NotifyAddingEntity(int entityId, object sender)
        {
            // Any addition marks the model database as changed, even while it is loading.
            // LoadModelDatabase and FillFromModelDatabase reset the flag afterwards.
            modelldatenbank.HasChanged = true;
            if (AddingEntity != null)
                AddingEntity(sender, entityId);
        }

        public void NotifyAddingEntity(int entityId)
        {
            NotifyAddingEntity(entityId, this);
        }

        /// <summary>
        /// Löst das Ereignis DeletingEntity aus
        /// </summary>
        protected void NotifyDeletingEntity(IBusinessEntity entity)
        {
            NotifyDeletingEntity(entity, this);
        }

        protected void NotifyDeletingEntity(IBusinessEntity entity, object sender)
        {
            // The null check covers only SetModified. A null entity still throws when entity.Id is
            // read for the event below.
            if (entity != null)
            {
                entity.SetModified();
            }
            if (DeletingEntity != null)
                DeletingEntity(sender, entity.Id);
        }

        /// <summary>
        /// Löst das Ereignis DeletedEntity aus
        /// </summary>
        /// <param name="entity">Das Objekt, welches gelöscht wird</param>
        protected void NotifyDeletedEntity(IBusinessEntity entity, object sender)
        {
            if (DeletedEntity != null)
                DeletedEntity(sender, entity.Id);
        }

        protected void NotifyDeletedEntity(IBusinessEntity entity)
        {
            NotifyDeletedEntity(entity, this);
        }

        /// <summary>
        /// Für jedes Objekt des Extran-Modells gibt es eine eindeutige ID
        /// </summary>
        protected Dictionary<int, IBusinessEntity> idEntity = new Dictionary<int, IBusinessEntity>();

        /// <summary>
        /// Liste mit allen zu löschenden Objekten des Extran-Modells 
        /// </summary>
        private List<IBusinessEntity> deletedEntities = new List<IBusinessEntity>();

        /// <summary>
        /// Liste mit allen konvertierten und zu löschenden Objekten des Extran-Modells 
        /// </summary>
        private List<IBusinessEntity> convertedDeletedEntities = new List<IBusinessEntity>();

        /// <summary>
        /// Liste mit allen Wiederhergestellten Objekten.
        /// </summary>
        protected List<IBusinessEntity> unDeletedEntities = new List<IBusinessEntity>();

        /// <summary>
        /// Name einer Entität. In Gips muss der Name einzigartig sein.
        /// </summary>
        protected Dictionary<string, List<IBusinessEntity>> idEntityName = new Dictionary<string, List<IBusinessEntity>>();

        /// <summary>
        /// Optionale Zusatzinformation einer Entität, die vom Anwender zu vergeben ist.
        /// </summary>
        protected Dictionary<string, List<IBusinessEntity>> uniqueProperty = new Dictionary<string, List<IBusinessEntity>>();

        /// <summary>
        /// Dictionary, in dem pro Klasse die Anzahl der Objekte abgespeichert ist
        /// </summary>
        protected Dictionary<string, int> countByType = new Dictionary<string, int>();

        /// <summary>
        /// Der Schlüssel, unter dem das System registriert ist
        /// </summary>
        public int KeySystem
        {
            get;
            set;
        }

        public Validator Validator
        {
            get
            {
                return m_Validator;
            }
        }

        /// <summary>
        /// Die Bezeichnung des Projekts
        /// </summary>
        private string projektbezeichnung = "";

        /// <summary>
        /// Die Datenbank, in der die Extran-Ergebnisse gespeichert werden
        /// </summary>
        private DirectDatabase reportdatenbank = new DirectDatabase();

        /// <summary>
        /// Die Datenbank, in der die Extran-Daten gespeichert werden
        /// </summary>
        private DirectDatabase modelldatenbank = new DirectDatabase();

        /// <summary>
        /// Der nächste zu vergebende Wert für die Schlüssel
        /// </summary>
        private int nextId = 1;

        /// <summary>
        /// Flag, das gesetzt ist, wenn Namen am Ende gekürzt werden sollen
        /// </summary>
        private bool m_TrimEnd = true;

        /// <summary>
        /// Flag, das gesetzt ist, wenn validiert werden soll
        /// </summary>
        private bool doValidation = true;

        /// <summary>
        /// Informationsobjekt über das Programm
        /// </summary>
        private ProgrammInfo programInfo = new ProgrammInfo();

        /// <summary>
        /// Referenzen werden gesetzt wenn true
        /// </summary>
        private bool setReferences = true;

        #endregion Member

        #region Constructors

        public EvdaniaSystem()
        {
            // The validator is created with the default value false. Later changes reach it only
            // through the IsGips setter.
            m_Validator = new Validator(m_bIsGips);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Die zuletzt verwendete Programmversion
        /// </summary>
        public string ProgrammVersion
        {
            get
            {
                return programmVersion;
            }
            set
            {
                programmVersion = value;
            }
        }

        /// <summary>
        /// Die Bezeichnung des Projekts
        /// </summary>
        public string Projektbezeichnung
        {
            get
            {
                return projektbezeichnung;
            }
            set
            {
                projektbezeichnung = value;
            }
        }

        /// <summary>
        /// Liefert die Datenbankversion
        /// </summary>
        public static int InfoDBVersion
        {
            get
            {
                return DBVersion;
            }
        }

        /// <summary>
        /// Liefert den nächsten verfügbaren Wert für eine ID
        /// </summary>
        /// <returns>Nächste verfügbare ID</returns>
        public int GetNextId()
        {
            // The increment comes before the read, so the first id handed out is 2 when nextId
            // starts at 1. Returning nextId after Interlocked.Increment is not atomic, so two
            // concurrent callers can see the same value.
            Interlocked.Increment(ref nextId);

            return nextId;

        }

        public bool FromModelDatabase
        {
            get
            {
                return m_FromModelDatabase;
            }
            set
            {
                m_FromModelDatabase = value;
            }
        }

        public bool TrimEnd
        {
            get
            {
                return m_TrimEnd;
            }
            set
            {
                m_TrimEnd = value;
            }
        }

        /// <summary>
        /// Die Liste mit den zu löschenden Objekten
        /// </summary>
        public List<IBusinessEntity> DeletedEntites
        {
            get
            {
                return deletedEntities;

            }
        }

        /// <summary>
        /// Die Liste mit den Entitäten
        /// </summary>
        public IEnumerable<KeyValuePair<int, IBusinessEntity>> EntityList
        {
            get
            {
                return idEntity.AsEnumerable();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fügt ein Objekt zu dieser Liste hinzu
        /// </summary>
        /// <param name="entity">Das hinzuzufügende Element</param>
        /// <param name="sender">Der Älement, von dem diese Funktion aufgerufen wird.</param>
        public void Add(IBusinessEntity entity, object sender)
        {
            // Nummer vergeben
            if (entity.Id < 0)
                entity.Id = GetNextId();
            // Explicit ids that are larger than the counter move the counter up, so later
            // generated ids do not collide with loaded ones.
            if (entity.Id > nextId)
            {
                nextId = entity.Id;
            }

            // Key einfügen
            try
            {
                // On an id collision the entity is silently given a fresh id instead of failing.
                // Callers that hold the old id lose track of it.
                idEntity.Add(entity.Id, entity);
            }
            catch (ArgumentException)
            {
                entity.Id = GetNextId();
                idEntity.Add(entity.Id, entity);
            }
            // Add does not register the name, unlike AddNew, AddCopy and AddByMerge. CreateEntity
            // relies on the later assignment of Name, which goes through ChangeName.
            AddCount(entity);
            NotifyAddingEntity(entity.Id, sender);
        }

        public void Add(IBusinessEntity entity)
        {
            Add(entity, this);
        }

        /// <summary>
        /// Macht eine vollständige Kopie der Systemdatei
        /// </summary>
        /// <param name="ziel">Das Zielsystem der Kopie</param>
        public void CopySystem(EvdaniaSystem ziel)
        {
            // Validation is turned off during the copy so that half-built references do not report
            // errors. ValidateAll turns it back on and validates everything at the end.
            ziel.doValidation = false;
            foreach (KeyValuePair<int, IBusinessEntity> kvp in idEntity)
            {
                // This assumes every entity is a BusinessEntity. Any other IBusinessEntity gives a
                // null reference.
                BusinessEntity original = kvp.Value as BusinessEntity;
                BusinessEntity copy = original.Clone(ziel);
                ziel.AddNew(copy);
            }

            ziel.ValidateAll();

            ziel.ModelDatabaseName = ModelDatabaseName;
            ziel.Projektbezeichnung = Projektbezeichnung;
        }

        /// <summary>
        /// Fügt ein Objekt zum Dictionary dieser Liste hinzu ohne die Id zu vergeben
        /// </summary>
        /// <param name="entity">Das hinzuzufügende Element</param>
        public void AddCopy(IBusinessEntity entity)
        {
            //Nummer vergeben
            if (entity.Id < 0)
                entity.Id = GetNextId();

            // Unlike Add, a duplicate id here throws ArgumentException.
            idEntity.Add(entity.Id, entity);

            AddEntityName(entity);
            AddCount(entity);
            NotifyAddingEntity(entity.Id);
        }

        /// <summary>
        /// Diese Methode ist bei der Neuanlage wesentlich schneller als die Methode Add!
        /// </summary>
        /// <param name="entity">Das hinzuzufügende Element</param>
        public void AddNew(IBusinessEntity entity)
        {
            // AddNew always replaces the id, even if one is already set. That makes it faster than
            // Add but discards existing keys.
            entity.EvdaniaSystem = this;
            //Nummer vergeben
            entity.Id = GetNextId();

            // Key einfügen
            idEntity.Add(entity.Id, entity);
            AddEntityName(entity);
            entity.SetCreated();
            AddCount(entity);
            NotifyAddingEntity(entity.Id);
        }

        private void AddCount(IBusinessEntity entity)
        {
            string classname = entity.GetType().FullName;
            int anzahl = 0;
            if (countByType.TryGetValue(classname, out anzahl))
            {
                anzahl++;
            }
            else
            {
                anzahl = 1;
            }
            countByType[classname] = anzahl;
        }

        private void MinusCount(IBusinessEntity entity)
        {
            string classname = entity.GetType().FullName;
            int anzahl = 0;
            if (countByType.TryGetValue(classname, out anzahl))
            {
                anzahl--;
            }
            if (anzahl < 0)
            {
                anzahl = 0;
            }
            countByType[classname] = anzahl;
        }

        /// <summary>
        /// Fügt ein Objekt aus einem anderen System mit einer neuen ID hinzu und übernimmt
        /// dessen Meldungen aus dem Validator des Quellsystems.
        /// </summary>
        /// <param name="entity"></param>
        public void AddByMerge(IBusinessEntity entity)
        {
            //Quellsystem bestimmen
            EvdaniaSystem qSystem = entity.EvdaniaSystem;

            //Id speichern
            int qId = entity.Id;

            //Neu-Anlage
            entity.EvdaniaSystem = this;

            // The old id is saved above because the validator messages of the source system are
            // keyed by it. Merge must run after the id has been replaced.
            entity.Id = GetNextId();

            // Key einfügen
            idEntity.Add(entity.Id, entity);

            AddEntityName(entity);
            entity.SetCreated();
            AddCount(entity);
            NotifyAddingEntity(entity.Id);

            Validator.Merge(qSystem.Validator, qId, entity);
        }

        /// <summary>
        /// Legt ein neues Objekt in diesem System an, vergibt die Id.
        /// </summary>
        /// <typeparam name="T">Klasse der Entität</typeparam>
        /// <returns>Neues Objekt</returns>
        public T CreateEntity<T>() where T : BusinessEntity
        {
            T entity = EvdaniaEntityFactory.Create<T>();
            Add(entity);
            // Add already raised the adding notification before EvdaniaSystem is set. Event
            // handlers therefore see the entity still unattached.
            entity.EvdaniaSystem = this;
            return entity;
        }

        // Aktualisiert den Namensverweis eines Eintrages wenn der Name verändert wird.
        public void ChangeName(IBusinessEntity entity, string nameNeu)
        {
            // The string is compared with the entity object, not with its name, so this early
            // return never fires for an entity. A null nameNeu goes on and throws on the
            // dictionary lookup.
            if (nameNeu != null && nameNeu.Equals(entity))
            {
                return;
            }

            // Den alten Namen entfernen
            List<IBusinessEntity> entityL;

            if (!String.IsNullOrEmpty(entity.Name) && idEntityName.TryGetValue(entity.Name, out entityL))
            {
                entityL.Remove(entity);

                // The name key is dropped once its last entity is gone, so GetByName never finds
                // an empty list through this path.
                if (entityL.Count == 0)
                {
                    idEntityName.Remove(entity.Name);
                }
            }

            // Den neuen Namen einfügen.
            if (idEntityName.TryGetValue(nameNeu, out entityL))
            {
                // Der Name ist schon vorbanden.
                entityL.Add(entity);
                idEntityName[nameNeu] = entityL;
            }
            else
            {
                // Den namen neu Einfügen.
                if (entityL == null)
                {
                    entityL = new List<IBusinessEntity>();
                }
                entityL.Add(entity);
                idEntityName.Add(nameNeu, entityL);
            }
        }

        private void AddEntityName(IBusinessEntity entity)
        {
            List<IBusinessEntity> entityL;
            // A null Name throws ArgumentNullException here. Entities must carry a non-null name
            // before they are registered.
            if (idEntityName.TryGetValue(entity.Name, out entityL))
            {
                if (!entityL.Contains(entity))
                {
                    entityL.Add(entity);
                }
                idEntityName[entity.Name] = entityL;
            }
            else
            {
                // Den namen neu Einfügen.
                if (entityL == null)
                {
                    entityL = new List<IBusinessEntity>();
                }
                entityL.Add(entity);
                idEntityName.Add(entity.Name, entityL);
            }
        }

        public void ChangeNameReferences(IBusinessEntity entity, string nameNeu)
        {
            Type ty = entity.GetType();
            List<BusinessEntity> refEntities = new List<BusinessEntity>(entity.ListRefs);
            for (int i = 0; i < refEntities.Count; i++)
            {
                IBusinessEntity e = refEntities[i];
                Type t = e.GetType();
                foreach (PropertyInfo pi in t.GetProperties())
                {
                    // Only properties whose name ends in "Ref" and that point at this exact entity
                    // are updated. The matching string property without the "Ref" suffix gets the
                    // new name. For example "SchachtRef" updates "Schacht". That property must
                    // exist, or GetProperty returns null and SetValue throws.
                    if (pi.PropertyType == ty || ty.IsSubclassOf(pi.PropertyType))
                    {
                        if (pi.Name.EndsWith("Ref"))
                            if ((object)entity == pi.GetValue(e, null))
                            {
                                t.GetProperty(pi.Name.Substring(0, pi.Name.Length - 3)).SetValue(e, nameNeu, null);
                            }
                    }
                }
            }
        }

        public void Delete(IBusinessEntity entity)
        {
            Delete(entity, true, this);
        }

        public void Delete(IBusinessEntity entity, object sender)
        {
            Delete(entity, true, sender);
        }

        public void Delete(IBusinessEntity entity, bool removeReferences)
        {
            Delete(entity, removeReferences, this);
        }
        /// <summary>
        /// Löscht ein Objekt aus dieser Liste
        /// </summary>
        /// <param name="entity">Das zu löschende Elements</param>
        /// <param name="removeReferences">Entfernt auch alle verrweise auf dieses Element.</param>
        /// <param name="sender">Der Element, von dem diese Funktion aufgerufen wird.</param>
        public void Delete(IBusinessEntity entity, bool removeReferences, object sender)
        {
            // Referenzen löschen und Events auslösen
            NotifyDeletingEntity(entity, sender);
            idEntity.Remove(entity.Id);
            entity.Delete();
            MinusCount(entity);

            List<IBusinessEntity> entityL;
            if (!String.IsNullOrEmpty(entity.Name) && idEntityName.TryGetValue(entity.Name, out entityL))
            {
                entityL.Remove(entity);

                if (entityL.Count == 0)
                {
                    idEntityName.Remove(entity.Name);
                }

                // References are only cleared when the entity had a registered name. Nameless
                // entities keep their back references.
                if (removeReferences)
                {
                    List<BusinessEntity> refEntities = new List<BusinessEntity>(entity.ListRefs);
                    for (int i = 0; i < refEntities.Count; i++)
                    {
                        if (!refEntities[i].IsDeleted())
                        {
                            refEntities[i].ClearReference(entity);
                        }
                    }
                }
            }

            // Entities that were never saved are just dropped. Saved ones are queued so that the
            // next export can remove them from the database. Converted deletions go into a
            // separate list that is exported first.
            if (!entity.IsNew())
            {
                if (removeReferences)
                {
                    deletedEntities.Add(entity);
                }
                else
                {
                    convertedDeletedEntities.Add(entity);
                }
            }

            // Markierung setzen
            entity.SetDeleted();
            (entity as BusinessEntity).ClearErrors();
            // das Event NotifyDeletedEntity aufrufen
            NotifyDeletedEntity(entity, sender);
        }

        /// <summary>
        /// Stellt ein Objekt wieder her.
        /// </summary>
        /// <param name="entity"></param>
        public void UnDelete(IBusinessEntity entity)
        {
            // Undeleting an id that is already in use throws. Entities brought back this way are
            // checked later by ProcessUndeletedEntities.
            idEntity.Add(entity.Id, entity);

            deletedEntities.Remove(entity);
            unDeletedEntities.Add(entity);
            ((BusinessEntity)entity).UnDelete();
            AddCount(entity);
            AddEntityName(entity);
        }

        /// <summary>
        /// Prüft alle wiederhergestellten Objekte auf Gültigkeit und Referenzen 
        /// </summary>
        public virtual void ProcessUndeletedEntities()
        {
            foreach (IBusinessEntity entity in unDeletedEntities)
            {
                (entity as BusinessEntity).CheckReferences();
                (entity as BusinessEntity).Validate();
                (entity as BusinessEntity).SetModified();
            }

        }

        public void PrepareUndelete()
        {
            unDeletedEntities.Clear();
        }

        /// <summary>
        /// Löscht eine Reihe von Objekten aus dem Objektdictionary. Unterschied zur Methode Delete(IBusinessEntity e): Die gelöschten Elemente werden aus der Liste entfernt.
        /// </summary>
        /// <param name="list">Die zu löschende Liste</param>
        public void DeleteRange(List<IBusinessEntity> list)
        {
            // Each entity is removed from the caller's list as it is deleted, so the list ends up
            // empty.
            while (list.Count > 0)
            {
                Delete(list[0]);
                list.RemoveAt(0);
            }
        }

        /// <summary>
        /// Löscht eine Reihe von Objekten aus dem Objektdictionary. Unterschied zur Methode Delete(IBusinessEntity e): Die gelöschten Elemente werden aus der Liste entfernt.
        /// </summary>
        /// <param name="list">Die zu löschende Liste</param>
        public void DeleteRange(List<BusinessEntity> list)
        {
            while (list.Count > 0)
            {
                Delete(list[0]);
                list.RemoveAt(0);
            }
        }

        public void DeleteAll<T>() where T : IBusinessEntity
        {
            // GetList makes a copy first, because Delete changes idEntity during the loop.
            foreach (T entity in GetList<T>())
            {
                Delete(entity);
            }

        }

        public void DeleteAll<T>(Func<T, bool> bedingung) where T : IBusinessEntity
        {
            foreach (T entity in GetList<T>(bedingung))
            {
                Delete(entity);
            }

        }

        public void DeleteAllBut<T>(T ausnahme) where T : IBusinessEntity
        {
            foreach (T entity in GetList<T>())
            {
                if (!entity.Equals(ausnahme))
                {
                    Delete(entity);
                }
            }
        }

        /// <summary>
        /// Diese Methoden liefert ein Objekt der Liste in Abhängigkeit des Schlüssels zurück.
        /// </summary>
        public T GetById<T>(int id)
        {
            T result;
            try
            {
                // A missing id surfaces as KeyNotFoundException, and every failure is turned into
                // default(T).
                KeyValuePair<int, IBusinessEntity> kvp = new KeyValuePair<int, IBusinessEntity>(id, idEntity[id]);

                if (kvp.Value is T)
                {
                    result = (T)kvp.Value;
                }
                else
                {
                    result = default(T);
                }
            }
            catch (InvalidOperationException)
            {
                result = default(T);
            }
            catch (InvalidCastException)
            {
                result = default(T);
            }
            catch (KeyNotFoundException)
            {
                result = default(T);
            }
            return result;
        }

        public IBusinessEntity GetById(int id)
        {
            IBusinessEntity result = null;
            try
            {
                idEntity.TryGetValue(id, out result);
            }
            catch
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Sucht ein Element anhand seines Namens
        /// </summary>
        public List<IBusinessEntity> GetByName(string name)
        {
            if (name == null)
            {
                return null;
            }
            if (m_TrimEnd)
            {
                name = name.TrimEnd();
            }
            List<IBusinessEntity> entityL;
            if (idEntityName.TryGetValue(name, out entityL) && entityL.Count > 0)
            {
                return entityL;
            }
            return null;
        }

        /// <summary>
        /// Sucht ein Element mit spezifischem Typ anhand seines Namens
        /// </summary>
        public T GetByName<T>(string name) where T : BusinessEntity
        {
            if (name == null)
            {
                return null;
            }
            if (m_TrimEnd)
            {
                name = name.TrimEnd();
            }
            List<IBusinessEntity> entityL;
            IEnumerable<T> Entities;
            if (idEntityName.TryGetValue(name, out entityL) && entityL.Count > 0)
            {
                Entities = entityL.Where(ent => name == ent.Name).OfType<T>(); ;
                // An ambiguous name, meaning more than one entity of type T, returns null just
                // like a missing name. With createIfNotExists this creates another entity of the
                // same name.
                if (Entities.Count() > 1)
                {
                    return null;
                }

                return Entities.FirstOrDefault();
            }
            return null;
        }

        public T GetByName<T>(string name, bool createIfNotExists) where T : BusinessEntity
        {
            if (m_TrimEnd)
            {
                if (name != null)
                {
                    name = name.TrimEnd();
                }
            }

            T e = GetByName<T>(name);

            if (createIfNotExists && e == null)
            {
                e = CreateEntity<T>();
                e.Name = name;
            }

            return e;
        }

        public T GetByNameCondition<T>(string name, Func<T, bool> bedingung, bool createIfNotExists) where T : BusinessEntity
        {
            if (name == null)
            {
                return null;
            }
            if (m_TrimEnd)
            {
                name = name.TrimEnd();
            }

            T e;

            List<IBusinessEntity> entityL;
            if (idEntityName.TryGetValue(name, out entityL))
            {
                e = entityL.Where(ent => name == ent.Name).OfType<T>().Where(bedingung).FirstOrDefault();; ;
            }
            else
            {
                e = null;
            }

            if (createIfNotExists && e == null)
            {
                e = CreateEntity<T>();
                e.Name = name;
            }

            return e;
        }

        /// <summary>
        /// Sucht eine Menge mit spezifischen Typ anhand seines Namens
        /// </summary>
        public IEnumerable<T> GetEnumByName<T>(string name)
        {
            if (m_TrimEnd)
            {
                if (name != null)
                {
                    name = name.TrimEnd();
                }
            }
            List<IBusinessEntity> entityL;
            if (name != null && idEntityName.TryGetValue(name, out entityL))
            {
                // This returns all entities of type T with that name, unfiltered, and null when
                // the name is unknown. A null return is not an empty sequence.
                return entityL.Select(ent => ent).OfType<T>();
            }
            return null;
        }

        public void AddUniquePropperty(IBusinessEntity entity, string wert)
        {
            if (String.IsNullOrEmpty(wert))
            {
                return;
            }

            List<IBusinessEntity> entityL;
            // Values are stored untrimmed, but GetEnumByUniqueProperty trims its key when TrimEnd
            // is set. Values with trailing spaces are then not found.
            if (uniqueProperty.TryGetValue(wert, out entityL))
            {
                if (!entityL.Contains(entity))
                {
                    entityL.Add(entity);
                    uniqueProperty[wert] = entityL;
                }
            }
            else
            {
                entityL = new List<IBusinessEntity>();
                entityL.Add(entity);
                uniqueProperty.Add(wert, entityL);
            }
        }

        public void DeleteUniqueProperty(IBusinessEntity entity, string wert)
        {
            if (String.IsNullOrEmpty(wert))
            {
                return;
            }

            List<IBusinessEntity> entityL;
            if (uniqueProperty.TryGetValue(wert, out entityL))
            {
                entityL.Remove(entity);
                if (entityL.Count == 0)
                {
                    uniqueProperty.Remove(wert);
                }
            }
        }

        /// <summary>
        /// Sucht eine Menge mit spezifischen Typ anhand seines Namens
        /// </summary>
        public IEnumerable<T> GetEnumByUniqueProperty<T>(string name)
        {
            if (name == null)
            {
                return null;
            }

            if (m_TrimEnd)
            {
                name = name.TrimEnd();
            }

            List<IBusinessEntity> entityL;

            if (uniqueProperty.TryGetValue(name, out entityL))
            {
                return entityL.Select(ent => ent).OfType<T>();
            }
            return null;
        }

        /// <summary>
        /// Liefert einen Enumerator, die Werte der Liste enthält.
        /// Es wird die erste des gegebenen Types geliefert. 
        /// </summary>
        /// <typeparam name="T">Typ der Element, für die die Enumarator gelifert werden soll</typeparam>
        /// <returns>Enumerator</returns>
        public T GetFirst<T>()
        {
            IEnumerable<T> entities = GetEnum<T>();
            if (entities != null && entities.Count() > 0)
            {
                return entities.First<T>();
            }
            else
            {
                return default(T);
            }
        }

        /// <summary>
        /// Liefert eine Liste mit den Werten des Objekt-Dictionarys
        /// </summary>
        /// <typeparam name="T">Typ der Elemente, die der Liste enthalten sollen</typeparam>
        /// <returns>Liste</returns>
        public List<T> GetList<T>()
        {
            return GetEnum<T>().ToList();
        }

        /// <summary>
        /// Liefert eine Liste mit den Werten des Objekt-Dictionarys
        /// </summary>
        /// <param name="className">Classenname, der zurückgeliefert werden soll</param>
        /// <returns>Liste</returns>
        public List<IBusinessEntity> GetList(string className)
        {
            return GetEnum(className).ToList();
        }

        /// <summary>
        /// Liefert eine Liste mit den Werten des Objekt-Dictionarys
        /// </summary>
        /// <param name="className">Classenname, der zurückgeliefert werden soll</param>
        /// <param name="fillWithChild">Wenn true, dann werden die Elemente vom angegebenen Typ und die deren Vererbte klassen geliefert sonst nur der angegebene Typ.</param>
        /// <returns>Liste</returns>
        public List<IBusinessEntity> GetList(string className, bool fillWithChild)
        {
            return GetEnum(className, fillWithChild).ToList();
        }

        /// <summary>
        ///  Erzeugt eine Bindingliste der Objekten auch von Klassen die von der angegebenen Klasse abgeleitet sind.
        /// </summary>
        /// <typeparam name="T">Typ der Elemente, die der Liste enthalten sollen</typeparam>
        /// <returns></returns>
        public EvdaniaBindingList<T> GetBindingList<T>() where T : BusinessEntity
        {
            // The binding list works on a snapshot, so entities added to the system later do not
            // appear in it.
            return new EvdaniaBindingList<T>(GetEnum<T>().ToList(), this);
        }

        /// <summary>
        /// Erzeugt eine Bindingliste der Objekten auch von Klassen die von der angegebenen Klasse abgeleitet sind.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="bedingung"></param>
        /// <returns></returns>
        public EvdaniaBindingList<T> GetBindingList<T>(Func<T, bool> bedingung) where T : BusinessEntity
        {
            return new EvdaniaBindingList<T>(GetEnum<T>(bedingung).ToList(), this);
        }

        /// <summary>
        /// Liefert eine Liste mit den Werten des Objekt-Dictionarys
        /// </summary>
        /// <param name="className">Classenname, der zurückgeliefert werden soll</param>
        /// <param name="fillWithChild">Wenn true, dann werden die Elemente vom angegebenen Typ und die deren Vererbte klassen geliefert sonst nur der angegebene Typ.</param>
        /// <returns>Liste</returns>
        public EvdaniaBindingList<IBusinessEntity> GetBindingList(string className, bool fillWithChild)
        {
            return new EvdaniaBindingList<IBusinessEntity>(GetEnum(className, fillWithChild).ToList(), this);
        }

        public EvdaniaBindingList<T> GetBindingById<T>(Int32 id) where T : BusinessEntity
        {
            T entity = GetById<T>(id);
            List<T> qL = new List<T>();
            qL.Add(entity);

            return new EvdaniaBindingList<T>(qL, this)
            {
                AllowNew = false,
                AllowRemove = false
            };
        }

        public EvdaniaBindingList<T> GetBindingByName<T>(String name) where T : BusinessEntity
        {
            T entity = GetByName<T>(name);

            return GetBindingFromEntity<T>(entity);
        }

        public EvdaniaBindingList<T> GetBindingFromEntity<T>(BusinessEntity entity) where T : BusinessEntity
        {
            //Objekt in eine Liste speichern
            List<T> qL = new List<T>();
            // A T that does not match yields a single null element instead of an empty list.
            qL.Add(entity as T);

            return new EvdaniaBindingList<T>(qL, this)
            {
                AllowNew = false,
                AllowRemove = false
            };
        }


        /// <summary>
        /// Liefert eine Liste mit den Werten des Objekt-Dictionarys
        /// </summary>
        /// <typeparam name="T">Elementtyp, der der Liste enthalten sollen</typeparam>
        /// <returns>Liste</returns>
        public LinkedList<T> GetLinkedList<T>()
        {
            return new LinkedList<T>(GetEnum<T>());
        }

        /// <summary>
        /// Liefert eine Liste mit den Werten des Objekt-Dictionarys, die eine gegebene Bedingung erfüllen
        /// </summary>
        /// <typeparam name="T">Typ der Elemente, die der Liste enthalten sollen</typeparam>
        /// <param name="bedingung">Bedingung, die die Elemente erfüllen müssen</param>
        /// <returns>Liste</returns>
        public List<T> GetList<T>(Func<T, bool> bedingung)
        {
            return GetEnum<T>(bedingung).ToList();

        }

        /// <summary>
        /// Liefert alle Objekte dieses Typs zurück
        /// </summary>
        /// <typeparam name="T">Typ der Objekte</typeparam>
        /// <returns>Enumerator über alle entsprechenden Objekte</returns>
        public IEnumerable<T> GetEnum<T>()
        {
            // Derived types are included here. GetCountFast counts only the exact type, so the two
            // counts can differ.
            return idEntity.Select(ent => ent.Value).OfType<T>();
        }

        /// <summary>
        /// Liefert die Anzahl der Objekte dieses Typs zurück.
        /// </summary>
        /// <typeparam name="T">Typ der Objekte</typeparam>
        /// <returns>Anzahl</returns>
        public int GetCount<T>()
        {
            return GetEnum<T>().Count();
        }

        /// <summary>
        /// Liefert ziemlich schnell die Anzahl der Objekte dieses Typs zurück. Dabei werden aber auch abgeleitete Klasse nicht mit gezählt.
        /// </summary>
        /// <typeparam name="T">Typ der Objekte</typeparam>
        /// <returns>Anzahl</returns>
        public int GetCountFast<T>()
        {
            string classname = typeof(T).FullName;
            int anzahl = 0;
            if (countByType.TryGetValue(classname, out anzahl))
            {
                return anzahl;
            }
            return 0;
        }

        /// <summary>
        /// Liefert alle Objekte dieses Typs zurück
        /// </summary>
        /// <param name="className">Classenamme der gesucht werden sollen</param>
        /// <returns>Gefundenen Objekte</returns>
        public IEnumerable<IBusinessEntity> GetEnum(string className)
        {
            // This matches the short type name only, not the full name, and excludes subclasses.
            return EntityList.Select(ent => ent.Value).Where(ent => ent.GetType().Name == className);
        }

        /// <summary>
        /// Liefert alle Objekte dieses Typs zurück
        /// </summary>
        /// <param name="className">Classenmame der gesucht werden sollen</param>
        /// <returns>Gefundenen Objekte</returns>
        public IEnumerable<IBusinessEntity> GetEnum(string className, bool fillWithChild)
        {
            if (fillWithChild)
            {
                // With fillWithChild the class name is resolved by BaseEntity.GetType. The result
                // includes the type itself and its subclasses.
                Type myType = BaseEntity.GetType(className);
                return EntityList.Select(ent => ent.Value).Where(ent => (ent.GetType() == myType || ent.GetType().IsSubclassOf(myType)));
            }
            else
                return EntityList.Select(ent => ent.Value).Where(ent => ent.GetType().Name == className); ;
        }

        /// <summary>
        /// Liefert alle Objekte dieses Typs zurück, die einer bestimmten Bedingung genügen
        /// </summary>
        /// <typeparam name="T">Typ der Objekte</typeparam>
        /// <param name="bedingung">Bedingung, der die Objekte genügen müssen</param>
        /// <returns>Enumerator über alle entsprechenden Objekte</returns>
        public IEnumerable<T> GetEnum<T>(Func<T, bool> bedingung)
        {
            return GetEnum<T>().Where<T>(bedingung);
        }

        /// <summary>
        /// Setzt das Flag, das anzeigt, ob validiert werden soll
        /// </summary>
        public bool DoValidation
        {
            set
            {
                doValidation = value;
            }
            get
            {
                return doValidation;
            }
        }

        private bool fillingFromDatabase = false;
        /// <summary>
        /// Zeigt an, ob das System gerade aus einer Datenbank gefüllt wird
        /// </summary>
        public bool FillingFromDatabase
        {
            get
            {
                return fillingFromDatabase;
            }
            set
            {
                fillingFromDatabase = value;
            }
        }

        /// <summary>
        /// Die Validierung der Klassenbedingungen neu durchführen
        /// </summary>
        public void ValidateClassAll()
        {
            // Alle Objekte müssen validiert werden
            doValidation = true;

            // Alle Enitäten approben
            IEnumerable<IBusinessEntity> entities = EntityList.Select(ent => ent.Value);

            // The cast throws if an entity is not a BusinessEntity.
            foreach (BusinessEntity entity in entities)
            {
                entity.ValidateClass();
            }
        }

        /// <summary>
        /// Alle Entitäten werden auf Gültigkeitsprüfungen untersucht.
        /// </summary>
        public virtual void ValidateAll()
        {
            // Alle Objekte müssen validiert werden
            doValidation = true;

            // Alle Enitäten approben
            IEnumerable<IBusinessEntity> entities = EntityList.Select(ent => ent.Value);

            foreach (BusinessEntity entity in entities)
            {
                entity.Validate();
            }
        }

        /// <summary>
        /// Liefert/Setzt den Namen der aktuell geöffneten Modelldatenbank
        /// </summary>
        public string ModelDatabaseName
        {
            get;
            set;
        }

        /// <summary>
        /// Liefert den Pfad relativ zum Verzeichnis der Modelldatenbank
        /// </summary>
        /// <param name="orgPath"></param>
        /// <returns></returns>
        public string RelativePathToModelDB(string orgPath)
        {
            if (modelldatenbank == null)
            {
                return orgPath;
            }

            Uri pathDb = new Uri(orgPath);

            // The relative path is taken from the model database directory. The trailing backslash
            // is needed so that MakeRelativeUri treats it as a folder. For example "C:\p\a\x.dat"
            // against "C:\p\" gives "a\x.dat". A relative orgPath makes the Uri constructor throw.
            Uri modelFolder = new Uri(modelldatenbank.DatabaseDirectory + "\\");
            string s = Uri.UnescapeDataString(modelFolder.MakeRelativeUri(pathDb).ToString()).Replace("/", "\\");

            return s;
        }

        /// <summary>
        /// Liefert true zurück, wenn die Datenbank schon einmal in den Arbeitsspeicher geladen wurde.
        /// </summary>
        public bool ModelDatabaseLoaded
        {
            get
            {
                return modelDatabaseLoaded;
            }
            set
            {
                modelDatabaseLoaded = value;
            }
        }

        /// <summary>
        /// Lädt eine Modelldatenbank, wenn diese nicht schon in den Arbeitsspeicher geladen wurde.
        /// </summary>
        /// <param name="dateiname">Name der Modelldatenbank</param>
        public void LoadModelDatabase(string dateiname)
        {
            if (modelDatabaseLoaded)
            {
                return;
            }

            //Datenbank öffnen
            OpenModelDatabase(dateiname);

            //Daten einlesen
            FillFromModelDatabase();

            //Datenbank schließen
            CloseModelDatabase();

            // Flag zurücksetzen.
            modelldatenbank.HasChanged = m_ChangedWhileOpening;

            // Die Datenbank ist geladen
            modelDatabaseLoaded = true;
        }

        protected virtual void ConvertPreValidate()
        {
        }

        protected virtual void Convert()
        {
        }

        #region Modelldatenbank
        /// <summary>
        /// Öffnet die Modelldatenbank
        /// </summary>
        /// <param name="databasename">Die zu öffnende Modelldatenbank</param>
        public void OpenModelDatabase(string databasename)
        {
            ModelDatabaseName = databasename;
            OpenModelDatabase();
        }

        /// <summary>
        /// Öffnet die Modelldatenbank zum importieren.
        /// </summary>
        /// <param name="databasename">Die zu öffnende Modelldatenbank</param>
        /// <param name="frageDBAktualisieren">Aktualisierungsmeldung nicht anzeigen</param>
        public void OpenModelDatabaseForImport(string databasename, bool frageDBAktualisieren = true)
        {
            ModelDatabaseName = databasename;
            OpenModelDatabase(true, frageDBAktualisieren);
        }

        /// <summary>
        /// Öffnet die Modelldatenbank
        /// </summary>
        public void OpenModelDatabase()
        {
            OpenModelDatabase(false, true);
        }

        /// <summary>
        /// Öffnet die Modelldatenbank
        /// </summary>
        public void OpenModelDatabase(bool ignoreIfDBNewerVersion, bool frageDBAktualisieren = true)
        {
            modelldatenbank.AllowNew = false;
            // Bis zu 7 Versuche, falls das Öffnen misslingt
            for (int i = 0; i < 7; i++)
            {
                try
                {
                    // Datenbank öffnen 
                    modelldatenbank.Open(ModelDatabaseName);
                    // Schleife wegen Erfolg verlassen
                    i = 999999;
                }
                catch (EvdaniaDatabaseException ex)
                {
                    if (ex.ErrorNumber == (int)EvdaniaDatabaseExceptionCode.DB_READERROR)
                    {
                        // Wartezeit von fünf Sekunden zwischen den Versuchen
                        if (i < 6)
                        {
                            System.Threading.Thread.Sleep(new TimeSpan(0, 0, 5));
                        }
                        else
                        {
                            throw ex;
                        }
                    }
                    else
                    {
                        throw ex;
                    }
                }
            }

            //Programminformationen auslesen
            EvdaniaProgInfo progInfo = modelldatenbank.GetProgInfo("HE-Modell");

            if (progInfo == null)
            {
                //Es ist keine Modelldatenbank
                throw new EvdaniaDatabaseException(string.Format(Properties.Resources.KeineModelldatenbank, ModelDatabaseName), (int)EvdaniaDatabaseExceptionCode.DB_NOMODELDB);
            }

            m_strOldProgramVersion = modelldatenbank.ProgrammVersion;

            if (modelldatenbank.DBVersion < DBVersion)
            {
                // Die Datenbank aktualisieren
                if (!Path.GetTempPath().Equals(modelldatenbank.DatabaseDirectory + "\\"))
                {
                    DialogResult result = DialogResult.Yes;
                    if (frageDBAktualisieren)
                    {
                        result = MessageBox.Show(string.Format(Properties.Resources.FrageDbAktualisieren1, modelldatenbank.Basename) + "\n\n" +
                            Properties.Resources.FrageDbAktualisieren2 + "\n\n" +
                            Properties.Resources.FrageDbAktualisieren3, Properties.Resources.Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }

                    if (result == DialogResult.Yes)
                    {
                        string backupSuffix = "";
                        if (!String.IsNullOrEmpty(progInfo.Version))
                        {
                            backupSuffix = "_" + progInfo.Version;
                        }
                        backupSuffix += ".bak";
                        // The backup name replaces ".idbf" with "_<old version>.bak", or just
                        // ".bak" when the version is empty. If the name does not contain ".idbf",
                        // the backup path equals the source path.
                        string datbak = ModelDatabaseName.Replace(".idbf", backupSuffix);

                        try
                        {
                            File.Copy(ModelDatabaseName, datbak, true);
                        }
                        catch (Exception ex)
                        {
                            throw new EvdaniaDatabaseException(string.Format(Properties.Resources.FehlerBeimKopieren, ex.Message));
                        }
                    }
                    else
                    {
                        // Answering no aborts the open with an empty-message exception, and the
                        // database stays unconverted.
                        throw new EvdaniaDatabaseException("");
                    }
                }
            }
            else if (modelldatenbank.DBVersion > DBVersion)
            {
                string strVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                string[] saVersion = strVersion.Split('.');
                Int16 dllMajorVersion = 0;
                string majorVersion = strVersion;
                if (saVersion.Length >= 2)
                {
                    // The second part of the assembly version is compared with the database's
                    // major digit. For example assembly 7.6.x gives 6.
                    Int16.TryParse(saVersion[1], out dllMajorVersion);
                    majorVersion = saVersion[0] + "." + saVersion[1];
                }

                Int16 dbMajorVersion = 0;
                if (modelldatenbank.DBVersion < 200)
                {
                    dbMajorVersion = 1;
                }
                else
                {
                    // The major number is the first digit of the database version. For example 632
                    // gives 6, shown as "7.6". Versions below 200 count as major 1. This only
                    // works while versions stay three-digit.
                    string dbMajorWithOnlyOneNumber = modelldatenbank.DBVersion.ToString().Substring(0, 1);
                    Int16.TryParse(dbMajorWithOnlyOneNumber, out dbMajorVersion);
                }
                string dbMajorVersionString = "7." + dbMajorVersion.ToString();

                bool firstNumberDBLess = false;
                // If either number could not be found, the comparison is skipped. Then
                // firstNumberDBLess stays false and the newer database only triggers the patch
                // warning.
                if (dllMajorVersion > 0 && dbMajorVersion > 0)
                {
                    if (dllMajorVersion < dbMajorVersion)
                    {
                        firstNumberDBLess = true;
                    }
                    else
                    {
                        firstNumberDBLess = false;
                    }
                }

                // A newer major version only stops the open when ignoreIfDBNewerVersion is false.
                // With the flag set, the open goes on silently.
                if (firstNumberDBLess)
                {
                    // DB ist für eine höhere Version, Fehler und abbruch!
                    if (!ignoreIfDBNewerVersion)
                    {
                        string strText = IsGips ? Resources.Fehler_DBhatNeuereVersionUpdateGIPS : Resources.Fehler_DBhatNeuereVersionUpdate;
                        string msgError = string.Format(strText, modelldatenbank.Basename, dbMajorVersionString, majorVersion);
                        MessageBox.Show(msgError, Resources.ValidationType_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);;
                        throw new EvdaniaDatabaseException("");
                    }
                }
                else
                {

                    // DB ist für neuere Patchversion, Warnung
                    string msgError = string.Format(Resources.Warnung_DBhatNeuereVersionPatch, modelldatenbank.Basename, majorVersion);
                    MessageBox.Show(msgError, Resources.ValidationType_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Legt eine neue Modelldatenbank an
        /// </summary>
        /// <param name="databasename">Neuer Name</param>
        public void NewModelDatabase(string databasename, string guid)
        {
            CreateModelDatabase(databasename, guid);
            CloseModelDatabase();
            modelldatenbank.HasChanged = false;
        }

        public void CreateModelDatabase(string databasename, string guid)
        {
            ModelDatabaseName = databasename;
            modelldatenbank.AllowNew = true;
            modelldatenbank.Create(ModelDatabaseName);
            // The schema is created before any rows are written. The Dual row with X=1 and the
            // program info follow, and the row-count table comes last.
            BaseEntity.CreateModelDatabase(modelldatenbank);
            Dual d = new Dual();
            d.X = 1;
            d.ExportToModelDB(modelldatenbank);
            WriteProgrammInfoModelDB("HE-Modell");
            modelldatenbank.CreateRowCountTable();
        }

        /// <summary>
        /// Schließt die Modelldatenbank
        /// </summary>
        public void CloseModelDatabase()
        {
            if (modelldatenbank != null)
            {
                FinalModelDatabase();
                modelldatenbank.Close();
            }
        }

        /// <summary>
        /// Schreibt aktuelle Info in die Modelldatenbank
        /// </summary>
        public void FinalModelDatabase()
        {
            if (modelldatenbank != null && modelldatenbank.IsOpen)
            {
                // Row counts, the next id and the project name are written on every close. The
                // last-modified time is only updated when data changed.
                modelldatenbank.CreateRowCountTable();

                BaseEntity.SaveRowCounts(modelldatenbank);

                modelldatenbank.UpdateNextId(nextId, "HE-Modell");
                modelldatenbank.UpdateProjekt(projektbezeichnung, "HE-Modell");
                if (modelldatenbank.HasChanged)
                {
                    modelldatenbank.UpdateLastModified(DateTime.Now, "HE-Modell");
                }
                modelldatenbank.Commit();
            }
        }
        #endregion Modelldatenbank

        #region Reportdatenbank

        public void FinalReportDatabase()
        {
            if (reportdatenbank != null && reportdatenbank.IsOpen)
            {
                reportdatenbank.CreateRowCountTable();

                BaseEntity.SaveRowCounts(reportdatenbank);

                // The running id is global to DatabaseEntity, so it is saved from there and not
                // per system.
                reportdatenbank.UpdateNextRunningId(DatabaseEntity.NextDBId, programInfo.Programm);
                reportdatenbank.Commit();
            }
        }

        public void AttachReportDatabase(DirectDatabase datenbank)
        {
            reportdatenbank = datenbank;
            if (reportdatenbank != null && reportdatenbank.IsOpen)
            {
                //Programminformationen auslesen
                List<EvdaniaProgInfo> progInfos = datenbank.GetProgInfos();
                // Only the first program info row is used to seed the counters.
                if (progInfos != null && progInfos.Count > 0)
                {
                    DatabaseEntity.NextDBId = progInfos[0].NextRunningId;
                    programInfo.Programm = progInfos[0].Programm;
                    programInfo.NextId = progInfos[0].NextId;
                    programInfo.NextRunningId = progInfos[0].NextRunningId;
                }
            }
        }

        public void DetachReportDatabase()
        {
            if (reportdatenbank != null)
            {
                FinalReportDatabase();
            }
            // The reference is dropped after finalising, but the database itself is not closed
            // here.
            reportdatenbank = null;
        }

        /// <summary>
        /// Aktualisiert bestehende Modelldatenbanken
        /// </summary>
        /// <returns></returns>
        public bool SaveModelDatabase()
        {
            if (String.IsNullOrEmpty(modelldatenbank.DatabaseName))
            {
                return true;
            }

            //Modelldatenbank öffnen
            if (!modelldatenbank.IsOpen)
            {
                OpenModelDatabase();
            }

            // Daten
            bool success = DoModelDatabase();

            //Modelldatenbank schließen
            CloseModelDatabase();

            if (success)
            {
                ModelDatabase.HasChanged = false;
            }

            return success;
        }

        /// <summary>
        /// Führt die Operationen auf der Modelldatenbank durch.
        /// </summary>
        /// <returns></returns>
        public bool DoModelDatabase()
        {
            bool fatal = false;

            // Converted deletions are exported first, then the live entities, then the normal
            // deletions. A failure on one entity is recorded as a Fatal validation message and the
            // export goes on. Both deletion lists are cleared even if something failed.
            foreach (IBusinessEntity entity in convertedDeletedEntities)
            {
                try
                {
                    entity.ExportToModelDB(modelldatenbank);
                }
                catch (Exception e)
                {
                    Validator.AddErrorMessage(ValidationType.Fatal, entity as BusinessEntity, "", e.Message, "");
                    fatal = true;
                }
            }

            //Alle Entitäten approben
            IEnumerable<IBusinessEntity> entities = EntityList.Select(ent => ent.Value);

            foreach (IBusinessEntity entity in entities)
            {
                try
                {
                    entity.ExportToModelDB(modelldatenbank);
                }
                catch (Exception e)
                {
                    Validator.AddErrorMessage(ValidationType.Fatal, entity as BusinessEntity, "", e.Message, "");
                    fatal = true;
                }
            }

            foreach (IBusinessEntity entity in deletedEntities)
            {
                try
                {
                    entity.ExportToModelDB(modelldatenbank);
                }
                catch (Exception e)
                {
                    Validator.AddErrorMessage(ValidationType.Fatal, entity as BusinessEntity, "", e.Message, "");
                    fatal = true;
                }
            }

            deletedEntities.Clear();
            convertedDeletedEntities.Clear();

            return !fatal;
        }

        /// <summary>
        /// Führt die Operationen auf der Modelldatenbank in bezug auf eine bestimmte Klasse durch.
        /// </summary>
        /// <returns></returns>
        public bool DoModelDatabase<T>()
        {
            // Unlike the full variant, the deletion lists are not cleared here, so a later full
            // export writes them again.
            bool fatal = false;

            IEnumerable<T> entities = convertedDeletedEntities.Select(ent => ent).OfType<T>();

            foreach (IBusinessEntity entity in entities)
            {
                try
                {
                    entity.ExportToModelDB(modelldatenbank);
                }
                catch (Exception e)
                {
                    Validator.AddErrorMessage(ValidationType.Fatal, entity as BusinessEntity, "", e.Message, "");
                    fatal = true;
                }
            }

            entities = EntityList.Select(ent => ent.Value).OfType<T>();

            //Alle Entitäten approben
            foreach (IBusinessEntity entity in entities)
            {
                try
                {
                    entity.ExportToModelDB(modelldatenbank);
                }
                catch (Exception e)
                {
                    Validator.AddErrorMessage(ValidationType.Fatal, entity as BusinessEntity, "", e.Message, "");
                    fatal = true;
                }
            }

            entities = deletedEntities.Select(ent => ent).OfType<T>();
            foreach (IBusinessEntity entity in entities)
            {
                try
                {
                    entity.ExportToModelDB(modelldatenbank);
                }
                catch (Exception e)
                {
                    Validator.AddErrorMessage(ValidationType.Fatal, entity as BusinessEntity, "", e.Message, "");
                    fatal = true;
                }
            }

            return !fatal;
        }

        /// <summary>
        /// Wird in einem Merge das Projekt bearbeitet, setzt HasChanged auf true.
        /// Der EvdaniaSystem der vorgemerged wird, wird aber von dierserUpdatefromModelDatbase noch
        /// nicht neu geöffnet. Deswegen muss der ChangedWhileOpening hier als Internes Flag dazu benutzt werden,
        /// dass der neu geöffnete EvdaniaSystem weiss, dass er geändert wurde.
        /// </summary>
        public bool ChangedWhileOpening
        {
            set
            {
                m_ChangedWhileOpening = value;
            }
        }

        /// <summary>
        /// Liest die Daten aus der Modelldatenbank in den Arbeitsspeicher. 
        /// </summary>
        public void FillFromModelDatabase()
        {
            FillFromModelDatabase(null);
        }

        /// <summary>
        ///	Liest die Daten aus der Modelldatenbank in den Arbeitsspeicher.
        /// </summary>
        /// <param name="klassenliste">Wenn angegeben, aus dieser Liste</param>
        public void FillFromModelDatabase(List<String> klassenliste)
        {
            EvdaniaProgInfo progInfo = modelldatenbank.GetProgInfo("HE-Modell");
            if (progInfo == null)
            {
                throw new EvdaniaDatabaseException(string.Format(Properties.Resources.KeineModelldatenbank, modelldatenbank.DatabaseName));
            }

            // The id counter and the project name come from the stored program info before the
            // entities are read. This keeps new ids above the stored ones.
            nextId = progInfo.NextId;
            projektbezeichnung = progInfo.Projekt;

            if (klassenliste != null)
            {
                // Base interfaces of extended classes are added to the list the caller passed in,
                // so that their parent data is loaded too.
                AddExtensionClasses(klassenliste);
            }

            //Daten auslesen
            FillFromDatabase<DBModelAttribute>(modelldatenbank, klassenliste, null, DBVersion);

            m_FromModelDatabase = true;

            modelldatenbank.HasChanged = m_ChangedWhileOpening;
        }

        /// <summary>
        /// Lädt spezifische Entitäten aus der Datenbank
        /// </summary>
        /// <typeparam name="T">Typ der Entity</typeparam>
        public void FillFromModelDatabase<T>() where T : BusinessEntity
        {
            //Daten auslesen
            FillFromDatabase<DBModelAttribute, T>(modelldatenbank);
        }

        /// <summary>
        /// Lädt spezifische Entitäten aus der Datenbank
        /// </summary>
        /// <typeparam name="T">Typ der Entity</typeparam>
        /// <param name="datenbank">Die zu ladende Datenbank</param>
        public void FillFromModelDatabase<T>(DirectDatabase datenbank) where T : BusinessEntity
        {
            //Zu ladende Datenbank zuerbstmal setzen
            modelldatenbank = datenbank;
            this.FillFromModelDatabase<T>();
        }

        /// <summary>
        /// Lädt spezifische Entitäten aus der Datenbank
        /// </summary>
        /// <typeparam name="T">Typ der Entity</typeparam>
        public void FillFromReportDatabase<T>() where T : DatabaseEntity
        {
            //Daten auslesen
            FillFromDatabase<ResultOutputAttribute, T>(reportdatenbank);
        }

        /// <summary>
        /// Lädt spezifische Entitäten aus der Datenbank
        /// </summary>
        /// <typeparam name="T">Typ der Entity</typeparam>
        /// <param name="datenbank">Die zu ladende Datenbank</param>
        public void FillFromReportDatabase<T>(DirectDatabase datenbank) where T : DatabaseEntity
        {
            //Zu ladende Datenbank zuerbstmal setzen
            reportdatenbank = datenbank;
            this.FillFromReportDatabase<T>();
        }

        /// <summary>
        /// Setzt Flag der bisher geladenen Entitäten auf neu angelegt.
        /// </summary>
        public void SetAllCreated()
        {
            foreach (KeyValuePair<int, IBusinessEntity> kvp in idEntity)
            {
                kvp.Value.SetCreated();
            }
            programInfo.SetCreated();

            ModelDatabase.HasChanged = true;

            deletedEntities.Clear();
        }

        /// <summary>
        /// Nach dem Öffenen einer Datenbank sind alle Enitäten als vorhanden
        /// gekennzeichnet. Diese Methode setzt den Vorhanden-Flag aller
        /// Entitäten im EvdaniaSystem als InDB.
        /// </summary>
        public void SetAllAccepted()
        {
            // In simulation mode entities are not accepted, so their state flags stay as they are.
            if (m_Simulation)
            {
                return;
            }

            foreach (KeyValuePair<int, IBusinessEntity> kvp in idEntity)
            {
                if (kvp.Value is BaseEntity)
                    (kvp.Value as BaseEntity).Accept();
            }
        }

        /// <summary>
        /// Die Modelldatenbank
        /// </summary>
        public DirectDatabase ModelDatabase
        {
            get
            {
                return modelldatenbank;
            }
        }

        /// <summary>
        /// Schreibt die Programminformation in die Datenbank
        /// </summary>
        public void WriteProgrammInfoModelDB(string program)
        {
            programInfo.Programm = program;
            programInfo.Version = GetProgramVersion();
            programInfo.Rechenzeit = 0;
            programInfo.Projekt = projektbezeichnung;
            programInfo.NextId = nextId;
            programInfo.LastModified = DateTime.Now;
            programInfo.DBVersion = DBVersion;

            programInfo.ExportToModelDB(modelldatenbank);
        }
        #endregion

        /// <summary>
        /// Schreibt die Programminformation in die Datenbank
        /// </summary>
        public void WriteProgrammInfo(string program, TimeSpan dauer)
        {
            ProgrammInfo progInfo = new ProgrammInfo();
            progInfo.Programm = program;
            progInfo.Version = programmVersion;
            progInfo.Rechenzeit = dauer.TotalSeconds;
            progInfo.Projekt = projektbezeichnung;
            progInfo.NextId = nextId;
            progInfo.NextRunningId = DatabaseEntity.NextDBId;
            progInfo.LastModified = DateTime.Now;
            progInfo.DBVersion = DBVersionReport;

            progInfo.ExportToResultDB(reportdatenbank);
        }

        ///<summary>
        ///Liefert die Programmversion.
        ///</summary>
        public string GetProgramVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
        }

        /// <summary>
        /// Aktualisiert die angegebene Datenbank auf die neueste Version.
        /// Die Datenbank die geöffnet wird ist in diesem EvdaniaSystem dann nicht mehr geöffnet
        /// Das öffnen der Datenbank erfolt in einem eigenenEvdaniaSystem.
        /// </summary>
        public bool UpdateModelDatabase(DirectDatabase db)
        {
            if (db.DBVersion < DBVersion)
            {
                ModelDatabaseName = db.DatabaseName;
                // The database is opened without asking, and the backup copy is still made.
                // Loading converts it, and closing writes the upgraded data.
                OpenModelDatabase(false, false);

                FillFromModelDatabase();

                CloseModelDatabase();
                return true;
            }
            else if (db.DBVersion > DBVersion)
            {
                MessageBox.Show(string.Format(Properties.Resources.WarnungViewer_DbNeuereVersion, db.Basename), Properties.Resources.ValidationType_Warning,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return false;
        }

        /// <summary>
        /// Prüft ob die angegebene Ergebnisdatenbank geöffnet werden kann.
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public bool CheckReportDatabaseSchema(DirectDatabase db, bool zeigeWarnung = true)
        {
            if (db.DBVersion < DBVersionReport)
            {

                // Datenbank wird aktualisiert.
                CheckDatabaseSchema<ResultOutputAttribute>(db, false, DBVersionReport);

                return true;
            }
            else if (db.DBVersion > DBVersionReport)
            {
                if (zeigeWarnung)
                {
                    MessageBox.Show(string.Format(Properties.Resources.WarnungViewer_DbNeuereVersion, db.Basename), Properties.Resources.ValidationType_Warning,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            return false;
        }

        /// <summary>
        /// Aktualisiert die Version der Datenbank.
        /// </summary>
        private void UpdateDBVersion<DBAttributeTyp>(DirectDatabase db, int version) where DBAttributeTyp : DBAttribute
        {
            if (typeof(DBAttributeTyp) == typeof(DBModelAttribute))
            {
                // The last argument tells the database whether it is a result database. The
                // program key is "HE-Modell" in both cases.
                db.UpdateDBVersion(version, "HE-Modell", false);
            }
            else if (typeof(DBAttributeTyp) == typeof(ResultOutputAttribute))
            {
                db.UpdateDBVersion(version, "HE-Modell", true);
            }
        }

        /// <summary>
        /// Liefert die zum laden der ExtensionObjekte benötigten zusätzlichen Tabellen.
        /// </summary>
        private Dictionary<string, DataTable> GetExtensionTables<DBAttributeTyp>(DirectDatabase db, List<string> klassenliste) where DBAttributeTyp : DBAttribute
        {
            Dictionary<string, DataTable> dict = new Dictionary<string, DataTable>();

            foreach (Assembly current in AssembliesWithDatabaseAttributes())
            {
                Type[] typ = current.GetTypes();
                foreach (Type ty in typ)
                {
                    if (ty.IsClass)
                    {
                        if (klassenliste == null || klassenliste.Contains(ty.Name))
                        {
                            if (ty.BaseType == typeof(ExtensionObject))
                            {
                                object[] a = ty.GetCustomAttributes(typeof(DBAttributeTyp), false);
                                if (a.Count() > 0)
                                {
                                    dict.Add(ty.Name, db.GetTable((a[0] as DBAttribute).Hinweis));
                                }
                            }
                        }
                    }
                }
            }

            return dict;
        }

        /// <summary>
        /// Fügt Extensionklassen der Liste hinzu.
        /// </summary>
        /// <param name="klassenliste">Liste</param>
        private void AddExtensionClasses(List<string> klassenliste)
        {
            foreach (Assembly current in AssembliesWithDatabaseAttributes())
            {
                Type[] typ = current.GetTypes();
                foreach (Type ty in typ)
                {
                    if (ty.IsClass)
                    {
                        if (klassenliste == null || klassenliste.Contains(ty.Name))
                        {
                            foreach (object o in ty.GetCustomAttributes(typeof(DBModelAttribute), false))
                            {
                                if (o is DBModelAttribute)
                                {
                                    // Every class with a DBModelAttribute needs a public
                                    // parameterless constructor, or Activator throws.
                                    object entity = Activator.CreateInstance(ty);
                                    if (entity is IExtendedObject)
                                    {
                                        Type[] ifaces = ty.GetInterfaces();
                                        for (int j = 0; j < ifaces.Length; j++)
                                        {
                                            // The parent class name is the interface name without
                                            // its first character. For example an interface named
                                            // "ISchacht" gives "Schacht". klassenliste is non-null
                                            // whenever this runs, because the caller only passes a
                                            // list.
                                            if (ifaces[j].GetInterface("IExtendedObject") != null)
                                            {
                                                string parentName = ifaces[j].Name.Substring(1);
                                                if (!klassenliste.Contains(parentName))
                                                    klassenliste.Add(parentName);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public bool SetReferences
        {
            get
            {
                return setReferences;
            }
            set
            {
                setReferences = value;
            }
        }

        protected virtual List<Type> Typenliste()
        {
            List<Type> typenliste = new List<Type>(); ;

            foreach (Assembly current in AssembliesWithDatabaseAttributes())
            {
                Type[] typ = current.GetTypes();
                foreach (Type ty in typ)
                {
                    typenliste.Add(ty);
                }
            }

            return typenliste;
        }

        /// <summary>
        /// Zeigt an, ob eine Datenbank konvertiert wurde. Wird die Datenbank nicht explizit geladen,
        /// wird das Gesamtmodell geladen.
        /// </summary>
        public bool DbHasBeenConverted { get; private set; }

        /// <summary>
        /// Liest die angegebenen Tabellen in den Arbeitsspeicher
        /// </summary>
        /// <param name="db">Die Datenbank</param>
        /// <param name="klassenliste">Liste der zu ladenden Klassen. Ist diese leer, so werden alle geladen.</param>
        private void FillFromDatabase<DBAttributeTyp>(DirectDatabase db, List<string> klassenliste, List<string> klassenExclude, int dbVersion) where DBAttributeTyp : DBAttribute
        {
            //Beim Einlesen wird nicht validiert
            doValidation = false;

            fillingFromDatabase = true;
            bool savechanges = false;
            DbHasBeenConverted = false;

            if (db.DBVersion < dbVersion)
            {
                //Datenbank aktualisieren
                CheckDatabaseSchema<DBAttributeTyp>(db, true, dbVersion);
                DbHasBeenConverted = true;
                // A converted database is written back at once, except when it lives in the temp
                // directory. Saving resets the opening-change flag.
                if (!(Path.GetTempPath().Equals(db.DatabaseDirectory + "\\")))
                {
                    savechanges = true;
                }
            }

            //Daten einlesen
            FillFromDatabaseInner<DBAttributeTyp>(db, klassenliste, klassenExclude, null);

            doValidation = true;

            setReferences = true;

            ConvertPreValidate();

            ValidateAll();

            fillingFromDatabase = false;

            // The open path already set the old version. Only direct fills take it from the
            // database here.
            if (String.IsNullOrEmpty(m_strOldProgramVersion))
            {
                m_strOldProgramVersion = db.ProgrammVersion;
            }

            Convert();

            if (savechanges)
            {
                this.SaveModelDatabase();
                m_ChangedWhileOpening = false;
            }
        }

        /// <summary>
        ///	Liest die Daten aus der Modelik-Datenbank in den Arbeitsspeicher.
        /// </summary>
        public void GipsKlassenNachladen(DirectDatabase db)
        {
            // Despite the name, this runs only when IsGips is false.
            if (IsGips)
            {
                return;
            }

            //Daten einlesen
            FillFromDatabaseInner<DBModelAttribute>(db, null, null, true);
        }

        /// <summary>
        /// Checkt die Referenzen aller Entitäten.
        /// </summary>
        public void CheckAllReferences()
        {
            foreach (KeyValuePair<int, IBusinessEntity> kvp in idEntity)
            {
                kvp.Value.CheckReferences();
            }
        }

        #region Reportdatenbank
        /// <summary>
        /// Der Name der zu schreibenden Ergebnisdatenbank
        /// </summary>
        public string ReportDatabaseName
        {
            get;
            set;
        }

        /// <summary>
        /// Öffnet die Ergebnisdatenbank
        /// </summary>
        /// <param name="databasename">Die zu öffnende Ergebnisdatenbank</param>
        public void OpenReportDatabase(string databasename)
        {
            ReportDatabaseName = databasename;
            reportdatenbank.Open(databasename);
        }

        public void CreateReportDatabase(string databasename)
        {
            CreateReportDatabase(databasename, "");
        }

        /// <summary>
        /// Ermittelt den Namen der Ergebnisdatenbank
        /// </summary>
        public string CreateReportDatabaseName(string databasename, string parDatei)
        {
            string name = databasename;
            try
            {
                FileInfo f = new FileInfo(name);

                // A name whose directory exists and that contains a path is used as it is. Bare
                // names are placed next to parDatei, or else next to the model database.
                bool benutze = f.Directory.Exists && (name != f.Name);

                if (!benutze)
                {
                    // Name ohne Verzeichnis
                    string dateiname;
                    if (!Path.IsPathRooted(databasename))
                    {
                        dateiname = databasename;
                    }
                    else
                    {
                        dateiname = f.Name;
                    }


                    //Soll das Verzeichnis aus der Datei benutzt werden
                    if (!String.IsNullOrEmpty(parDatei))
                    {
                        FileInfo referenceFile = new FileInfo(parDatei);

                        // Name mit Verzeichnis
                        name = referenceFile.DirectoryName + @"\" + dateiname;
                        FileInfo targetFile = new FileInfo(name);
                        // If the sub-path does not exist, only the plain file name is used in that
                        // directory.
                        if (!targetFile.Directory.Exists)
                        {
                            // Name nur mit Dateiname
                            name = referenceFile.DirectoryName + @"\" + f.Name;
                        }
                    }
                    else if (!String.IsNullOrEmpty(ModelDatabaseName))
                    {
                        FileInfo referenceFile = new FileInfo(ModelDatabaseName);

                        // Name mit Verzeichnis
                        name = referenceFile.DirectoryName + @"\" + dateiname;
                        FileInfo targetFile = new FileInfo(name);
                        if (!targetFile.Directory.Exists)
                        {
                            // Name nur mit Dateiname
                            name = referenceFile.DirectoryName + @"\" + f.Name;
                        }
                    }
                }
            }
            catch
            {
                // Errors from FileInfo keep the original name. Only a null name becomes empty.
                if (databasename == null)
                {
                    name = "";
                }
            }
            return name;
        }

        public void CreateReportDatabase(string databasename, string parDatei)
        {
            ReportDatabaseName = CreateReportDatabaseName(databasename, parDatei);
            reportdatenbank.Create(ReportDatabaseName);
            BaseEntity.CreateReportDatabase(reportdatenbank);
            Dual d = new Dual();
            d.X = 1;
            d.ExportToResultDB(reportdatenbank);

        }

        /// <summary>
        /// Schließt die Reportdatenbank
        /// </summary>
        public void CloseReportDatabase()
        {
            if (reportdatenbank != null)
            {
                FinalReportDatabase();
                reportdatenbank.Close();
            }
        }

        /// <summary>
        /// Schreibt das EvdaniaSystem in die Ergebnisdatenbank
        /// </summary>
        public virtual bool DoReportDatabase()
        {
            bool fatal = false;

            foreach (IBusinessEntity entity in convertedDeletedEntities)
            {
                try
                {
                    entity.ExportToResultDB(reportdatenbank);
                }
                catch (Exception e)
                {
                    Validator.AddErrorMessage(ValidationType.Fatal, entity as BusinessEntity, "", e.Message, "");
                    fatal = true;
                }
            }

            //Alle Entitäten approben
            IEnumerable<IBusinessEntity> entities = EntityList.Select(ent => ent.Value);

            foreach (IBusinessEntity entity in entities)
            {
                try
                {
                    entity.ExportToResultDB(reportdatenbank);
                }
                catch (Exception e)
                {
                    Validator.AddErrorMessage(ValidationType.Fatal, entity as BusinessEntity, "", e.Message, "");
                    fatal = true;
                }
            }

            foreach (IBusinessEntity entity in deletedEntities)
            {
                try
                {
                    entity.ExportToResultDB(reportdatenbank);
                }
                catch (Exception e)
                {
                    Validator.AddErrorMessage(ValidationType.Fatal, entity as BusinessEntity, "", e.Message, "");
                    fatal = true;
                }
            }

            Validator.ExportToResultDB(reportdatenbank);

            return !fatal;
        }

        /// <summary>
        /// Führt die Operation auf der Reportdatenbank aus.
        /// </summary>
        /// <typeparam name="T">Klassentyp der in die Datenbank geschrieben werden soll</typeparam>
        public bool DoReportDatabase<T>()
        {
            bool fatal = false;

            IEnumerable<T> entities = convertedDeletedEntities.Select(ent => ent).OfType<T>();

            foreach (IBusinessEntity entity in entities)
            {
                try
                {
                    entity.ExportToResultDB(reportdatenbank);
                }
                catch (Exception e)
                {
                    Validator.AddErrorMessage(ValidationType.Fatal, entity as BusinessEntity, "", e.Message, "");
                    fatal = true;
                }
            }

            entities = EntityList.Select(ent => ent.Value).OfType<T>();

            //Alle Entitäten approben
            foreach (IBusinessEntity entity in entities)
            {
                try
                {
                    entity.ExportToResultDB(reportdatenbank);
                }
                catch (Exception e)
                {
                    Validator.AddErrorMessage(ValidationType.Fatal, entity as BusinessEntity, "", e.Message, "");
                    fatal = true;
                }
            }

            entities = deletedEntities.Select(ent => ent).OfType<T>();
            foreach (IBusinessEntity entity in entities)
            {
                try
                {
                    entity.ExportToResultDB(reportdatenbank);
                }
                catch (Exception e)
                {
                    Validator.AddErrorMessage(ValidationType.Fatal, entity as BusinessEntity, "", e.Message, "");
                    fatal = true;
                }
            }

            return !fatal;
        }

        /// <summary>
        /// Liest die Daten aus der Reportdatenbank in den Arbeitsspeicher
        /// </summary>
        public void FillFromReportDatabase()
        {
            this.FillFromDatabase<ResultOutputAttribute>(reportdatenbank, null, null, DBVersionReport);
        }

        private void FillFromReportDatabase(List<String> excludeClasses)
        {
            this.FillFromDatabase<ResultOutputAttribute>(reportdatenbank, null, excludeClasses, DBVersionReport);
        }

        private void FillFromReportDatabase(List<String> klassenliste, List<string> excludeClasses)
        {
            this.FillFromDatabase<ResultOutputAttribute>(reportdatenbank, klassenliste, excludeClasses, DBVersionReport);
        }

        public void FillFromReportDatabase(DirectDatabase datenbank)
        {
            //Zu ladende Datenbank zuerbstmal setzen
            reportdatenbank = datenbank;
            this.FillFromReportDatabase();
        }

        public void FillFromReportDatabase(DirectDatabase datenbank, List<String> excludeClasses)
        {
            //Zu ladende Datenbank zuerbstmal setzen
            reportdatenbank = datenbank;
            this.FillFromReportDatabase(excludeClasses);
        }

        public void FillFromReportDatabase(DirectDatabase datenbank, List<String> klassenliste, List<string> excludeClasses)
        {
            //Zu ladende Datenbank zuerbstmal setzen
            reportdatenbank = datenbank;
            this.FillFromReportDatabase(klassenliste, excludeClasses);
        }

        /// <summary>
        /// Die Reportdatenbk
        /// </summary>
        public DirectDatabase ReportDatabase
        {
            get
            {
                return reportdatenbank;
            }
        }

        /// <summary>
        /// Führt den übergebenen Test durch
        /// </summary>
        /// <param name="testdatenbank"></param>
        public void RunTest(string testdatenbank)
        {
            Testdatenbank test = new Testdatenbank(testdatenbank, this.ReportDatabase);
            test.RunTest();
            test.Close();
        }
        /// <summary>
        /// Erstellt einen Test
        /// </summary>
        /// <param name="testdatenbank"></param>
        public void CreateTest(string testdatenbank)
        {
            Testdatenbank test = new Testdatenbank(testdatenbank, this.ReportDatabase);
            test.CreateTest();
            test.Close();
        }
        #endregion Reportdatenbank

        /// <summary>
        /// Löscht alle Daten im Speicher
        /// </summary>
        public void Close()
        {
            // Datenbank schließen
            CloseReportDatabase();
            CloseModelDatabase();

            // The system is unregistered from the store before its containers are emptied.
            // unDeletedEntities is not cleared here.
            EvdaniaSystemStore<EvdaniaSystem>.Instance.UnRegisterEvdaniaSystem(KeySystem);

            // Container leeren
            idEntity.Clear();
            idEntityName.Clear();
            uniqueProperty.Clear();
            deletedEntities.Clear();
            countByType.Clear();
            convertedDeletedEntities.Clear();

        }

        public void Merge(EvdaniaSystem systemSrc)
        {
            Merge(systemSrc, EMergeOption.UpdateAppend);
        }

        public void Merge(EvdaniaSystem systemSrc, EMergeOption mergeoption)
        {
            Merge(systemSrc, mergeoption, false);
        }

        public void Merge(EvdaniaSystem systemSrc, EMergeOption mergeoption, bool bUpdateOnlyNewer)
        {

            MergeExtranSystems m = new MergeExtranSystems(systemSrc, this);
            m.OnlyNewer = bUpdateOnlyNewer;

            m.Start(mergeoption, false);
        }

        public void MergeGips5(EvdaniaSystem systemSrc)
        {
            MergeExtranSystems m = new MergeExtranSystems(systemSrc, this);
            // Source-based deletion is on, but the listed classes are never deleted during this
            // merge.
            m.Delete = true;
            m.OnlyNewer = true;

            // Diese Klassen werden beim Abgleich nicht gelöscht.

            m.NoDelete.AddRange(new string[] {
                "ExtranParametersatzDO",
                "HystemParametersatzDO",
                "ZebevParametersatzDO",
                "HysParParametersatzDO",
                "VariablenDO",
                "RegenschreiberZuordnungDO",
                "ProfilListeDO",
                "ControlExtranParametersatzDO",
                "ControlSteuerelementDO",
                "RechenlaufParametersatzDO",
                "HReglerDO",
                "QReglerDO",
                "DrosselDO",
                "ZeitmusterDO",
                "StoffgroesseDO",
                "StoffgroesseParameterDO",
                "AbwasserbehandlungDO",
                "RegelDO",
                "SchachtStoffkonzentrationDO",
                "Diagrammausgabe",
                "Wellendatei",
                "LaufendeAusgabe",
                "StoffSiedlungstypDO",
                "RegenreiheDO",
                "RegenschreiberDO",
                "AbflussParameterDO",
                "BodenklasseDO",
                "VerdunstungDO"});

            m.Start(EMergeOption.UpdateAppend, false);
        }

        private bool m_Simulation=false;

        /// <summary>
        /// Setzt der Simulationsmodus. Definiert die Theoretischen Grenzwerte.
        /// </summary>
        /// <value>true=Simulationsmodus, false=Normal</value>
        public bool Simulation
        {
            get
            {
                return m_Simulation;
            }
            set
            {
                m_Simulation = value;
            }
        }

        /// <summary>
        /// Räumt auf
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Liefert alle Assemplies, die ExtranDabaseAttributes haben
        /// </summary>
        /// <returns>Liste von Assemplies, die ExtranDabaseAttributes haben</returns>
        public static List<Assembly> AssembliesWithDatabaseAttributes()
        {
            Assembly[] domainassemblies = AppDomain.CurrentDomain.GetAssemblies();

            // Entity types are only searched in these two assemblies by name, and only among
            // assemblies that are already loaded.
            return new List<Assembly>(domainassemblies).FindAll(ass => ass.GetName().Name == "Extran.Data.DataObjects" || ass.GetName().Name == "Evdania.Business.Framework");
        }

        #endregion Methods

        #region Structures

        /// <summary>
        /// Typdefinition für Methoden, die die Ereignisse EntityListChanged behandeln sollen
        /// </summary>
        /// <param name="sender">Der Auslöser des Events</param>
        /// <param name="id">ID des betreffenden Objekts</param>
        public delegate void EntityListChangedEventHandler(
            object sender, int id);

        /// <summary>
        /// Typdefinition für Methoden, die die Ereignisse des Import behandeln sollen
        /// </summary>
        /// <param name="sender">Der Auslöser des Events</param>
        public delegate void ImportEventHandler(object sender);

        /// <summary>
        /// Die zuständige View einer generischen Liste
        /// </summary>
        /// <returns>die zuständige View</returns>
        public delegate object GetViewFunction();

        /// <summary>
        /// Für den Aufruf der Eigenschaften-View
        /// </summary>
        public delegate object ShowFunction(BusinessEntity obj);

        /// <summary>
        /// Für den Aufruf der Eigenschaften-View
        /// </summary>
        public delegate DialogResult ShowModalFunction(BusinessEntity obj);

        /// <summary>
        /// Für den Aufruf der Gridview
        /// </summary>
        public delegate void ShowTableFunction(Type type);

        /// <summary>
        /// Die Informationen über das Programm
        /// </summary>
        [DBModelAttribute("Evdania$ProgInfo")]
        [ResultOutputAttribute("Evdania$ProgInfo")]
        private class ProgrammInfo : DatabaseEntity
        {

            public ProgrammInfo()
            {
                // New program info objects carry the model database version. WriteProgrammInfo
                // sets the report version explicitly.
                DBVersion = EvdaniaSystem.DBVersion;
            }

            /// <summary>
            /// Das zuletzt verwendete Programm
            /// </summary>
            [ResultOutputAttribute(30)]
            [DBModelAttribute(30)]
            public string Programm
            {
                get;
                set;
            }

            /// <summary>
            /// Die zuletzt verwendete Programmversion
            /// </summary>
            [DBModelAttribute(20)]
            [ResultOutputAttribute(20)]
            public string Version
            {
                get;
                set;
            }

            /// <summary>
            /// Die Rechenzeit des letzten Rechenlaufs
            /// </summary>
            [DBModelAttribute("double")]
            [ResultOutputAttribute("double")]
            public double Rechenzeit
            {
                get;
                set;
            }

            /// <summary>
            /// Die Versionsnummer der Datenbank
            /// </summary>
            [ResultOutputAttribute("int")]
            [DBModelAttribute("int")]
            public int DBVersion
            {
                get;
                set;
            }

            /// <summary>
            /// Die Bezeichnung des Projekts
            /// </summary>
            [ResultOutputAttribute(80)]
            [DBModelAttribute(80)]
            public string Projekt
            {
                get;
                set;
            }

            /// <summary>
            /// Der nächste zu vergebende Wert für die Schlüssel
            /// </summary>
            [ResultOutputAttribute("int")]
            [DBModelAttribute("int")]
            public int NextId
            {
                get;
                set;
            }

            /// <summary>
            /// Zeitpunkt der letzten Änderung der Datenbank
            /// </summary>
            [ResultOutputAttribute("DateTime")]
            [DBModelAttribute("DateTime")]
            public DateTime LastModified
            {
                get;
                set;
            }

            /// <summary>
            /// Der nächste zu vergebende Wert für die Schlüssel
            /// </summary>
            [DBModelAttribute("int")]
            [ResultOutputAttribute("int")]
            public int NextRunningId
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Dual-Tabelle, um sehr einfach SQL-Statements auszuprobieren
        /// </summary>
        [DBModelAttribute("Evdania$Dual")]
        [ResultOutputAttribute("Evdania$Dual")]
        private class Dual : DatabaseEntity
        {
            /// <summary>
            /// Versionsnummer der Datenbank
            /// </summary>
            [ResultOutputAttribute("int")]
            [DBModelAttribute("int")]
            public int X
            {
                get;
                set;
            }
        }

        #endregion Structures
    }
}
