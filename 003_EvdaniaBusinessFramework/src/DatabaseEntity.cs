using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Data;
using Evdania.Extran.Database;
using System.Linq;
using System.Collections;
using System.Threading;

namespace Evdania.Business.Framework
{
    /// <summary>
    /// Holds the reflected property lists of one entity type for the model database and the result
    /// database.
    /// </summary>
    internal class SchemaDefinition
    {
        public List<PropertyInfo> ModellProperties;
        public List<PropertyInfo> ResultProperties;
    }

    /// <summary>
    /// Zusätzlich zum IEntityMethods Interface stellt Ihnen die DatabaseEntity Klasse
    /// Methoden zur Verfügung, die das Nachladen von Datenbankwerten ermöglichen.
    /// Weiterhin stehen Methoden für den Export ind die Modellabfrage- und Ergebnisdatenbank zur Verfügung.
    /// </summary>
    public abstract class DatabaseEntity : BaseEntity
    {
        /// <summary>
        /// ID-Property
        /// </summary>
        [DBModel("int")]
        [ResultOutput("int")]
        public override int Id { get => id; set => id = value; }

        /// <summary>
        /// -1 marks an entity that has not yet received an id; CheckId replaces it on first check.
        /// </summary>
        private int id = -1;

        /// <summary>
        /// Erzeugt eine neue Id
        /// </summary>
        /// <returns></returns>
        private static int GetNextId()
        {
            // Temporary ids count downward from -2, so they stay negative and never equal the
            // unassigned marker -1. Example: with nextId at -2, the first call returns -3 and the
            // next returns -4.
            int newId = Interlocked.Decrement(ref nextId);
            // Uses the value Interlocked returned, so a parallel caller cannot change it in between.
            return newId;
        }

        /// <summary>
        /// The first id handed out is -3, because the counter is decremented before it is read.
        /// </summary>
        private static int nextId = -2;
        /// <summary>
        /// Setting this moves the counter, for example after loading, so that later ids continue
        /// from the given value.
        /// </summary>
        public static int NextDBId { get => nextId; set => nextId = value; }

        protected override void CheckId()
        {
            // Only an entity that still has the marker -1 gets a new id; ids that are already set
            // are kept.
            if (id == -1)
            {
                id = GetNextId();
            }
        }

        protected DatabaseEntity() : base()
        {
        }

        /// <summary>
        /// Füllt alle Datenbankwerte aus der Datenbank.
        /// </summary>
        /// <param name="db">Aktuell geöffnete Datenbank</param>
        public virtual void FillFromDB(DirectDatabase db)
        {
        }
    }

    /// <summary>
    /// Die Klasse BusinessEntity wird von allen Objekten abgeleitet. Sie stellt stellt weitere Methoden zur Verfügung,
    /// die das Erzeugen von Kopien, Merging oder das Anzeigen von Dialogen und Tabellen ermöglichen. Weiterhin gibt
    /// es eine Liste von anderen Objekten, die auf dieses Objekt zeigen (Referenzen).
    /// </summary>
    public abstract class BusinessEntity : DatabaseEntity, IBusinessEntity, IValidateObject
    {
        /// <summary>
        /// Diese Rückverweis des Evdania Systems auf die BE
        /// </summary>
        protected EvdaniaSystem evdaniaSystem = null;

        /// <summary>
        /// Public field with no logic attached; it is not set anywhere in this class.
        /// </summary>
        public bool IsCopy;

        public EvdaniaSystem EvdaniaSystem { get => evdaniaSystem; set => evdaniaSystem = value; }

        /// <summary>
        /// Extensions
        /// </summary>

        private List<ExtensionObject> extensions = new List<ExtensionObject>();

        /// <summary>
        /// Bei jeder Änderung der Extensions sollte diese Methode explizit augerufen 
        /// werden, damit die ValidateObject-Klasse auf "dirty" steht und geprüft wird.
        /// </summary>
        private PropertyChangedEventHandler extensionPropertyChanged;
        /// <summary>
        /// Überwachung der Extensions auf Änderung
        /// </summary>
        protected void extension_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events from extensions that were added and later removed from the list are ignored,
            // because the handler stays attached to them.
            if (sender is ExtensionObject && extensions.Contains((ExtensionObject)sender))
            {
                // Example: a property "Area" on an extension of type FooExt is raised as
                // "FooExt_Area", which keeps extension names apart from the entity's own property
                // names.
                NotifyPropertyChanged(sender.GetType().Name + "_" + e.PropertyName);
            }
        }

        public void AddExtension(ExtensionObject ext)
        {
            // Goes through the public Extensions list; adding the same extension twice subscribes
            // the handler twice.
            Extensions.Add(ext);
            // One delegate instance is created and reused, so every extension is attached to the
            // same handler.
            if (extensionPropertyChanged == null)
            {
                extensionPropertyChanged = new PropertyChangedEventHandler(extension_PropertyChanged);
            }
            ext.PropertyChanged += extensionPropertyChanged;
        }

        public override void SetDeleted()
        {
            base.SetDeleted();
            // Extensions follow the entity's deleted and created state, so they are exported and
            // removed together with it.
            foreach (ExtensionObject ext in Extensions)
            {
                ext.SetDeleted();
            }
        }
        public override void SetCreated()
        {
            base.SetCreated();
            foreach (ExtensionObject ext in Extensions)
            {
                ext.SetCreated();
            }
        }

        /// <summary>
        /// Name Property
        /// </summary>
        [ResultOutput("string")]
        [DBModel("string")]
        public string Name
        {
            get => m_Name;
            set
            {
                // zuweisen, versuchen zu trimmen
                string neuName = value;
                // Throws if no system is attached, because evdaniaSystem is dereferenced before
                // any check. A null value throws as well when TrimEnd is active.
                if (evdaniaSystem.TrimEnd)
                {
                    neuName = neuName.TrimEnd();
                }
                // The system is told about the rename while m_Name still holds the old name.
                // ChangeNameReferences runs after the assignment so that referring objects see the
                // new name.
                EvdaniaSystem.ChangeName(this, neuName);
                m_Name = neuName;
                EvdaniaSystem.ChangeNameReferences(this, neuName);
                NotifyPropertyChanged("Name");
            }
        }

        protected string m_Name = "";
        /// <summary>
        /// Erzeugt einen Standardnamen für dieses objekt
        /// </summary>
        public void GenericName()
        {
            // Objektart münzen
            string objArt = Objektart;
            // The object kind is cut to at most 15 characters before the id is appended. Example:
            // a 20-character kind with Id -7 becomes its first 15 characters followed by "-7".
            if (objArt.Length > 15)
            {
                objArt = objArt.Substring(0, 15);
            }
            // Writes the field directly, so the system's name registry and referring objects are
            // not updated.
            m_Name = objArt + Id.ToString();
        }

        /// <summary>
        /// Erzeugt einen Kopienamen für dieses Objekt. Der Kopienamen wir generiert, indem 
        /// der Name des Quellobjektes um "-Kopie" ergänzt wird. Wenn dieser Name schon vergeben ist,
        /// wird der Zähler erhöht. "Name-Kopie(2)".
        /// </summary>
        /// <param name="nameOrigin"></param>
        public void CreateCopyName(string nameOrigin)
        {
            string name = nameOrigin;
            // Avoids stacking the suffix: copying "A-Kopie" gives "A-Kopie" again and not
            // "A-Kopie-Kopie".
            if (!(name.EndsWith("-" + Business.Framework.Properties.Resources.Kopie)))
            {
                name = name + "-" + Business.Framework.Properties.Resources.Kopie;
            }

            m_Name = name;
            // A null result means the name is free. The counter starts at 2, so the names tried
            // are "Name-Kopie", then "Name-Kopie(2)", "Name-Kopie(3)" and so on.
            IEnumerable<BusinessEntity> bes = EvdaniaSystem.GetEnumByName<BusinessEntity>(Name);
            if (bes != null)
            {
                int i = 1;
                do
                {
                    // m_Name is set directly before the lookup, because the lookup is done through
                    // the Name getter.
                    m_Name = name + String.Format("({0})", (++i).ToString());
                    bes = EvdaniaSystem.GetEnumByName<BusinessEntity>(Name);
                } while (!(bes == null));
            }
        }

        /// <summary>
        /// Referenzen
        /// </summary>
        private List<BusinessEntity> m_ListRefs = null;
        /// <summary>
        /// The HashSet mirrors ListRefs for fast Contains checks. Both collections must always be
        /// changed together.
        /// </summary>
        private HashSet<BusinessEntity> m_HashRefs = null;

        public HashSet<BusinessEntity> HashRefs => m_HashRefs;

        /// <summary>
        /// Liste und HashSet der Objekte, die auf dieses Objekt verweisen:
        /// </summary>
        public List<BusinessEntity> ListRefs
        {
            get
            {
                // Both collections are created together on first access. m_HashRefs, and therefore
                // HashRefs, stays null until ListRefs has been read.
                if (m_ListRefs == null)
                {
                    m_ListRefs = new List<BusinessEntity>();
                    m_HashRefs = new HashSet<BusinessEntity>();
                }
                return m_ListRefs;
            }
        }

        /// <summary>
        /// Tag an dem die letze Änderung an diesem Objekt vorgenommen wurde.
        /// </summary>
        /// <value></value>
        [ResultOutput("DateTime")]
        [DBModel("DateTime")]
        public DateTime LastModified
        {
            get => lastModified;
            set
            {
                // Writes the field directly, so no change tracking beyond NotifyPropertyChanged
                // takes place.
                DateTime m_LastModified = value;
                lastModified = m_LastModified;
                NotifyPropertyChanged("LastModified");
            }
        }
        protected DateTime lastModified = DateTime.Now;


        /// <summary>
        /// Löscht diese BusinessEntity aus dem EvdaniaSystem
        /// </summary>
        public override void Delete()
        {
            // die klasse löscht zunächst alle Referenzen auf andere Objekte:
            base.Delete();
            // Überprüfe alle Referenzen und lösche diese aus den anderen Objekten:
            object candidate;
            BusinessEntity other;
            // By convention, writable properties ending in "Ref" hold the objects this entity
            // points to. Each of those targets drops this entity from its back-reference list.
            foreach (PropertyInfo pi in GetType().GetProperties())
            {
                if (pi.CanWrite && pi.Name.EndsWith("Ref"))
                {
                    candidate = pi.GetValue(this, null);
                    if (candidate is BusinessEntity)
                    {
                        other = (candidate as BusinessEntity);
                        other.RemoveRef(this);
                        other.NotifyPropertyChanged("ListRefs");
                    }
                }
            }
        }

        /// <summary>
        /// Die Referenz und ihr Name werden gesetzt. Die Referenz von dem aktuellen
        /// Element auf das alte Objekt wird entfernt, auf das der Referenz-Name 
        /// zeigt.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="refVariable">Referenz, die gesetzet werden soll</param>
        /// <param name="nameVariable">Name der Referenz. wird ebenfalls aktualisiert</param>
        /// <param name="neu">das neue Objekt, von refVariable</param>
        public void SetReference<T>(ref T refVariable, ref string nameVariable, T neu) where T : BusinessEntity
        {
            // The back reference is removed from the old target before the variable is
            // overwritten, otherwise the old target would keep pointing back here.
            if (refVariable != null)
            {
                refVariable.RemoveRef(this);
            }
            refVariable = neu;
            if (refVariable != null)
            {
                refVariable.AddRef(this);
                // The stored name is taken from the new target, so it always matches the target's
                // name at the time it is set.
                nameVariable = neu.Name;
            }
            else
            {
                nameVariable = null;
            }
        }

        /// <summary>
        /// Fügt eine Referenz zu der Liste der Referenzen hinzu.
        /// </summary>
        /// <param name="item"></param>
        public void AddRef(BusinessEntity item)
        {
            // Going through ListRefs makes sure both collections exist before m_HashRefs is used.
            // Duplicates are allowed in the list but not in the set.
            ListRefs.Add(item);
            m_HashRefs.Add(item);
        }

        /// <summary>
        /// Entfernt eine Referenz aus der Liste der Referenzen.
        /// </summary>
        /// <param name="item"></param>
        public void RemoveRef(BusinessEntity item)
        {
            // Removes only one occurrence from the list, while the set entry is gone completely.
            ListRefs.Remove(item);
            m_HashRefs.Remove(item);
        }

        /// <summary>
        /// Resolves a reference from its name. It does nothing without a system or while the
        /// system's SetReferences switch is off.
        /// </summary>
        public void SetReferenceName<T>(ref T refVariable, string name) where T : BusinessEntity
        {
            if (evdaniaSystem == null)
            {
                return;
            }
            if (!evdaniaSystem.SetReferences)
            {
                return;
            }

            // gibt es schon ein nicht gelöschtes Objekt ?
            if (refVariable != null && !refVariable.IsDeleted())
            {
                // gleicher Name und gleiches System: Referenz bleibt bestehen
                if (refVariable.m_Name == name && (object)refVariable.evdaniaSystem == evdaniaSystem)
                {
                    // Re-registers the back reference only if it is missing, so repeated calls do
                    // not add duplicates.
                    if (!(refVariable.m_HashRefs.Contains(this))) refVariable.AddRef(this);
                    return;
                }
                refVariable.RemoveRef(this);
            }
            // wenn der Therefausdruck leer ist, darf der Name nicht aufgelöst werden können.
            if (!string.IsNullOrEmpty(name))
            {
                // A null or empty name always clears the reference and never matches an object.
                refVariable = evdaniaSystem.GetByName<T>(name);
            }
            else
            {
                refVariable = null;
            }
            if (refVariable != null)
            {
                refVariable.AddRef(this);
            }
        }

        /// <summary>
        /// Löscht alle Fehler zu diesem Objekt aus dem Validator.
        /// </summary>
        public void ClearErrors()
        {
            evdaniaSystem.Validator.Clear(this);
        }

        /// <summary>
        /// Erzeugt bzw. löscht zugehörige ExtensionObjects dieses Objektes in die Ergebnisdatenbank.
        /// </summary>
        public override void ExportToResultDB(DirectDatabase db)
        {
            // The entity itself is exported first, then each of its extensions.
            base.ExportToResultDB(db);
            foreach (ExtensionObject ext in extensions)
            {
                ext.ExportToResultDB(db);
            }
        }

        /// <summary>
        /// Erzeugt bzw. löscht zugehörige ExtensionObjects dieses Objektes in die Modelabfragedatenbank.
        /// </summary>
        public override void ExportToModelDB(DirectDatabase db)
        {
            // The timestamp is refreshed before the export, so the exported record carries the
            // time of the modification.
            if (stateModelDB == ERecordState.Modified) lastModified = DateTime.Now;
            base.ExportToModelDB(db);
            foreach (ExtensionObject ext in extensions)
            {
                ext.ExportToModelDB(db);
            }
        }

        /// <summary>
        /// Liest Daten aus der übergebenen Datenbank heraus
        /// </summary>
        /// <param name="myExtTables">
        /// Datenbanktabellen, die beim Öffnen der Datenbank vorhanden sind
        /// </param>
        public virtual void FillExtensionsFromDB(Dictionary<string, DataTable> myExtTables)
        {
        }

        public override void ReadFromDB<DBAttributeTyp>(DirectDatabase db, string keyName, object keyValue)
        {
            base.ReadFromDB<DBAttributeTyp>(db, keyName, keyValue);
        }

        /// <summary>
        /// Kopiert dieses Objekt in den Typ T und meldet die Kopie anstelle dieses Objektes im System an.
        /// Alle Objekte, die auf dieses Objekt verweisen, prüfen danach ihre Referenzen neu.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public virtual T Convert<T>() where T : BusinessEntity
        {
            // The copy keeps the current name and id (newName is false), so it can take this
            // entity's place in the system.
            T neu = InnerCopy<T>(false);

            // The referring objects are saved as a snapshot before Delete, because deleting
            // changes ListRefs.
            List<BusinessEntity> myEntities = new List<BusinessEntity>(ListRefs);
            // abmelden, sendet event und löscht
            EvdaniaSystem.Delete(this, false);
            // neu ist anstelle von this angemeldet

            EvdaniaSystem.Add(neu);

            // Alle Objekte auf dieses Entity zu den Referenz-Fehlern informieren --> im System neu anmelden
            neu.Copy2Old();
            // Each referring object checks its references again so that it resolves the name to
            // the new object.
            foreach (BusinessEntity elem in myEntities)
            {
                // Fehlereintraege anlegen / Ersetzen durch neue
                elem.CheckReferences();
                elem.NotifyPropertyChanged("undefinedReference");
            }
            return neu;
        }

        public virtual void Merge(BusinessEntity entityNew)
        {
            Merge(entityNew, false, false, true);
        }

        /// <summary>
        /// Throws if the two types differ. With bOnlyNewer set, nothing happens when this entity is
        /// newer than entityNew. With bOnlyEmptyFields set, only null or empty fields are
        /// overwritten. With bAllowSetNull set, null values from entityNew may also be written.
        /// </summary>
        public virtual void Merge(BusinessEntity entityNew, bool bOnlyEmptyFields, bool bOnlyNewer, bool bAllowSetNull)
        {
            Type ownType = GetType();
            PropertyInfo[] thisProps = ownType.GetProperties();

            if (ownType != entityNew.GetType()) throw new Exception("Merging not possibel, different Types.");

            if (bOnlyNewer)
            {
                if (LastModified > entityNew.lastModified) return;
            }

            // Validation errors of entityNew are moved to this entity before the properties are
            // copied.
            evdaniaSystem.Validator.Merge(entityNew.evdaniaSystem.Validator, entityNew.Id, this);

            for (int i = 0; i < thisProps.Length; i++)
            {
                // Identity, indexer, handles, the system link and read-only or write-only
                // properties are never merged.
                if (thisProps[i].Name == "Item"
                    || thisProps[i].Name == "Name"
                    || thisProps[i].Name == "Id"
                    || thisProps[i].Name == "EvdaniaSystem"
                    || thisProps[i].Name.EndsWith("Handle")
                    || !thisProps[i].CanWrite
                    || !thisProps[i].CanRead)
                {
                    continue;
                }
                // Reference properties are skipped; only their names are taken over, and
                // references are resolved from those names.
                if (thisProps[i].Name.Length > 3)
                {
                    if (thisProps[i].Name.Substring(thisProps[i].Name.Length - 3) == "Ref")
                    {
                        continue;
                    }
                }

                object valNew = thisProps[i].GetValue(entityNew, null);
                object valOwn = thisProps[i].GetValue(this, null);

                // Listentypen müssen erzeugt und kopiert werden
                if (valNew is List<double> doubleListNew)
                {
                    // Lists are copied into new instances so the two entities do not share the
                    // same list object.
                    var doubleListThis = new List<double>(doubleListNew);
                    thisProps[i].SetValue(this, doubleListThis, null);
                }
                else
                if (valNew is List<int> intListNew)
                {
                    var intListThis = new List<int>(intListNew);
                    thisProps[i].SetValue(this, intListThis, null);
                }
                else
                // Listentypen müssen erzeugt und kopiert werden
                if (valNew is List<EvdaniaKeyValuePair<double, double>> kvIntervallListNew)
                {
                    var kvIntervallListThis = new List<EvdaniaKeyValuePair<double, double>>(kvIntervallListNew);
                    thisProps[i].SetValue(this, kvIntervallListThis, null);
                }
                else
                // Listentypen müssen erzeugt und kopiert werden
                if (valNew is List<EvdaniaKeyValuePair<TimeSpan, double>> kvListTimeNewListNew)
                {
                    var kvListTimeNewListThis = new List<EvdaniaKeyValuePair<TimeSpan, double>>(kvListTimeNewListNew);
                    thisProps[i].SetValue(this, kvListTimeNewListThis, null);
                }
                else
                // Listentypen müssen erzeugt und kopiert werden
                if (valNew is List<EvdaniaKeyValuePair<DateTime, double?>> kvListDateNewListNew)
                {
                    var kvListDateNewListThis = new List<EvdaniaKeyValuePair<DateTime, double?>>(kvListDateNewListNew);
                    thisProps[i].SetValue(this, kvListDateNewListThis, null);
                }
                else
                if (valNew is double?)
                {
                    double? doubleNew = valNew as double?;
                    if (doubleNew != null || bAllowSetNull)
                    {
                        if (valOwn as double? == null)
                        {
                            thisProps[i].SetValue(this, valNew, null);
                        }
                        else if (!bOnlyEmptyFields)
                        {
                            thisProps[i].SetValue(this, valNew, null);
                        }
                    }
                }
                else
                if (valNew is int?)
                {
                    int? intNew = valNew as int?;
                    if (intNew != null || bAllowSetNull)
                    {
                        if (valOwn as int? == null)
                        {
                            thisProps[i].SetValue(this, valNew, null);
                        }
                        else if (!bOnlyEmptyFields)
                        {
                            thisProps[i].SetValue(this, valNew, null);
                        }
                    }
                }
                else
                if (valNew is short?)
                {
                    short? shortNew = valNew as short?;
                    if (shortNew != null || bAllowSetNull)
                    {
                        if (valOwn as short? == null)
                        {
                            thisProps[i].SetValue(this, valNew, null);
                        }
                        else if (!bOnlyEmptyFields)
                        {
                            thisProps[i].SetValue(this, valNew, null);
                        }
                    }
                }
                else
                if (valNew is long?)
                {
                    long? longNew = valNew as long?;
                    if (longNew != null || bAllowSetNull)
                    {
                        if (valOwn as long? == null)
                        {
                            thisProps[i].SetValue(this, valNew, null);
                        }
                        else if (!bOnlyEmptyFields)
                        {
                            thisProps[i].SetValue(this, valNew, null);
                        }
                    }
                }
                else
                if (valNew is float?)
                {
                    float? floatNew = valNew as float?;
                    if (floatNew != null || bAllowSetNull)
                    {
                        if (valOwn as float? == null)
                        {
                            thisProps[i].SetValue(this, valNew, null);
                        }
                        else if (!bOnlyEmptyFields)
                        {
                            thisProps[i].SetValue(this, valNew, null);
                        }
                    }
                }
                else
                if (valNew is string)
                {
                    // Always true inside this branch, since "is string" fails for null. Null
                    // strings are handled by the null branch further below.
                    if (valNew != null || bAllowSetNull)
                    {
                        if (string.IsNullOrEmpty(valOwn as string))
                        {
                            thisProps[i].SetValue(this, valNew, null);
                        }
                        else if (!bOnlyEmptyFields)
                        {
                            thisProps[i].SetValue(this, valNew, null);
                        }
                    }
                }
                else
                if (valNew is DateTime?)
                {
                    DateTime? dateTimeNew = valNew as DateTime?;
                    if (dateTimeNew != null || bAllowSetNull)
                    {
                        if (valOwn as DateTime? == null)
                        {
                            thisProps[i].SetValue(this, valNew, null);
                        }
                        else if (!bOnlyEmptyFields)
                        {
                            thisProps[i].SetValue(this, valNew, null);
                        }
                    }
                }
                else
                if (valNew == null)
                {
                    if (bAllowSetNull && (!bOnlyEmptyFields || valOwn == null || (valOwn is string ownString && ownString.Length == 0)))
                    {
                        thisProps[i].SetValue(this, valNew, null);
                    }
                }
                else
                {
                    // Any other type, including boxed non-nullable values, is always
                    // overwritten, whatever the merge options say.
                    thisProps[i].SetValue(this, valNew, null);
                }
            }
        }

        /// <summary>
        /// Kopiert eine Objekt
        /// </summary> 
        protected virtual void DoInnerCopy(EvdaniaSystem system, BusinessEntity entityNew, bool newName)
        {
            entityNew.EvdaniaSystem = system;
            Type sType = entityNew.GetType();
            Type tType = GetType();

            if (newName)
            {
                // With newName, the id comes from evdaniaSystem of the source object, not from
                // the target system.
                entityNew.Id = evdaniaSystem.GetNextId();
                entityNew.CreateCopyName(Name);
            }

            // Names are swapped: sProps come from this source object and tProps from the target.
            // Properties are matched by name, with both loops over all properties.
            PropertyInfo[] sProps = tType.GetProperties();
            PropertyInfo[] tProps = sType.GetProperties();

            for (int i = 0; i < sProps.Length; i++)
            {
                for (int j = 0; j < tProps.Length; j++)
                {
                    if (sProps[i].Name == tProps[j].Name && sProps[i].Name != "Item" && sProps[i].Name != "EvdaniaSystem")
                    {
                        // With newName, the freshly assigned name, id and handles stay in place.
                        // Without newName, they are copied from the source.
                        if (newName && (sProps[i].Name == "Name" || sProps[i].Name == "Id" || sProps[i].Name.EndsWith("Handle")))
                        {
                            // den Namen und die ID nicht kopieren  
                        }
                        else
                        {
                            if (tProps[j].CanWrite && sProps[i].CanRead)
                            {
                                var value = sProps[i].GetValue(this, null);
                                if (value is List<double> doubleListValue)
                                {
                                    var doubleListEntity = new List<double>(doubleListValue);
                                    tProps[j].SetValue(entityNew, doubleListEntity, null);
                                }
                                else
                                if (value is List<int> intListValue)
                                {
                                    var intListEntity = new List<int>(intListValue);
                                    tProps[j].SetValue(entityNew, intListEntity, null);
                                }
                                else
                                if (value is List<string> stringListValue)
                                {
                                    var stringListEntity = new List<string>(stringListValue);
                                    tProps[j].SetValue(entityNew, stringListEntity, null);
                                }
                                else if (value is List<EvdaniaKeyValuePair<double, double>> kvDouble2ListValue)
                                {
                                    // Kopiert die alte, unbenutzbare Liste in eine neue und damit typisierte Liste.
                                    List<EvdaniaKeyValuePair<double, double>> transferedKVDouble2ListValue = new List<EvdaniaKeyValuePair<double, double>>();
                                    foreach (EvdaniaKeyValuePair<double, double> tempDouble2ListValue in value as List<EvdaniaKeyValuePair<double, double>>)
                                    {
                                        EvdaniaKeyValuePair<double, double> transfTempDouble2ListValue = new EvdaniaKeyValuePair<double, double>(tempDouble2ListValue.Key, tempDouble2ListValue.Value);
                                        transferedKVDouble2ListValue.Add(transfTempDouble2ListValue);
                                    }
                                    tProps[j].SetValue(entityNew, transferedKVDouble2ListValue, null);
                                }
                                else if (value is List<EvdaniaKeyValuePair<TimeSpan, double>> kvTimeDoubleListValue)
                                {
                                    // Kopiert die alte, unbenutzbare Liste in eine neue und damit typisierte Liste.
                                    List<EvdaniaKeyValuePair<TimeSpan, double>> transferedKVTimeDoubleListValue = new List<EvdaniaKeyValuePair<TimeSpan, double>>();
                                    foreach (EvdaniaKeyValuePair<TimeSpan, double> tempTimeDoubleValue in value as List<EvdaniaKeyValuePair<TimeSpan, double>>)
                                    {
                                        EvdaniaKeyValuePair<TimeSpan, double> transfTempTimeDoubleValue = new EvdaniaKeyValuePair<TimeSpan, double>(tempTimeDoubleValue.Key, tempTimeDoubleValue.Value);
                                        transferedKVTimeDoubleListValue.Add(transfTempTimeDoubleValue);
                                    }
                                    tProps[j].SetValue(entityNew, transferedKVTimeDoubleListValue, null);
                                }
                                else if (value is List<EvdaniaKeyValuePair<DateTime, double?>> kvDateDoubleNullableListValue)
                                {
                                    // Kopiert die alte, unbenutzbare Liste in eine neue und damit typisierte Liste.
                                    List<EvdaniaKeyValuePair<DateTime, double?>> transferedKVDateDoubleNullableListValue = new List<EvdaniaKeyValuePair<DateTime, double?>>();
                                    foreach (EvdaniaKeyValuePair<DateTime, double?> tempDateDoubleValue in value as List<EvdaniaKeyValuePair<DateTime, double?>>)
                                    {
                                        EvdaniaKeyValuePair<DateTime, double?> transfTempDateDoubleValue = new EvdaniaKeyValuePair<DateTime, double?>(tempDateDoubleValue.Key, tempDateDoubleValue.Value);
                                        transferedKVDateDoubleNullableListValue.Add(transfTempDateDoubleValue);
                                    }
                                    tProps[j].SetValue(entityNew, transferedKVDateDoubleNullableListValue, null);
                                }
                                else
                                {
                                    // All other values are assigned as they are, so reference
                                    // objects and other mutable values are shared between the
                                    // source and the copy.
                                    tProps[j].SetValue(entityNew, value, null);
                                }
                            }
                        }
                    }
                }
            }
        }

        private T InnerCopy<T>(bool newName) where T : BusinessEntity
        {
            // Created through the factory, so T may differ from this object's type; only
            // properties with matching names are copied.
            T entityNew = EvdaniaEntityFactory.Create<T>();
            DoInnerCopy(EvdaniaSystem, entityNew, newName);

            return entityNew;
        }

        public virtual T Copy<T>() where T : BusinessEntity
        {
            T entityNew = InnerCopy<T>(true);
            // Copy registers the new entity in the system, while Clone<T> does not.
            evdaniaSystem.AddCopy(entityNew);
            return entityNew;
        }

        public virtual T Clone<T>() where T : BusinessEntity
        {
            T entityNew = InnerCopy<T>(true);
            // The clone gets the source's name back, but through the Name setter, which calls
            // ChangeName in the system.
            entityNew.Name = Name;
            return entityNew;
        }

        public virtual BusinessEntity Clone(EvdaniaSystem system)
        {
            // Needs a public parameterless constructor on the runtime type. Name and id are
            // copied, because newName is false.
            BusinessEntity entityNew = Activator.CreateInstance(GetType()) as BusinessEntity;
            DoInnerCopy(system, entityNew, false);
            return entityNew;
        }

        /// <summary>
        /// Speichert das Objekt in die Modell-Datenbank.
        /// </summary>
        public virtual void ExportToModelDB()
        {
            if (ModelOutput && evdaniaSystem != null)
            {
                ExportToModelDB(evdaniaSystem.ModelDatabase);
            }
        }

        /// <summary>
        /// Speichert das Objekt in die Ergebnis-Datenbank.
        /// </summary>
        public virtual void ExportToResultDB()
        {
            if (ResultOutput && evdaniaSystem != null)
            {
                ExportToResultDB(evdaniaSystem.ReportDatabase);
            }
        }

        /// <summary>
        /// Öffnet eine Tabelle mit allen Objekten des Typs.
        /// </summary>
        public void ShowTable()
        {
            if (evdaniaSystem.ShowObjectTableFunction != null)
            {
                evdaniaSystem.ShowObjectTableFunction(this.GetType());
            }
        }

        /// <summary>
        /// Öffnet einen Dialog mit den Daten des Objektes.
        /// </summary>
        /// <returns></returns>
        public object ShowDialog()
        {
            if (evdaniaSystem.ShowObjectDialogFunction != null)
            {
                return evdaniaSystem.ShowObjectDialogFunction(this);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Öffnet eine Tabelle mit allen Objekten des Typs und zeigt das aktuelle Objekte an.
        /// </summary>
        public void ShowHelp()
        {
            if (evdaniaSystem.ShowObjectTableHelpFunction != null)
            {
                evdaniaSystem.ShowObjectTableHelpFunction(this);
            }
        }

        /// <summary>
        /// Öffnet einen modalen Dialog mit den Daten des Objektes.
        /// </summary>
        /// <returns></returns>
        public System.Windows.Forms.DialogResult ShowModalDialog()
        {
            if (evdaniaSystem.ShowObjectModalDialogFunction != null)
            {
                return evdaniaSystem.ShowObjectModalDialogFunction(this);
            }
            else
            {
                return System.Windows.Forms.DialogResult.Abort;
            }
        }

        /// <summary>
        /// Öffnet einen Dialog mit den Daten des Objekts, auf das verwiesen wird.
        /// </summary>
        /// <param name="property"></param>
        public void ShowReferenceDialog(string property)
        {
            BusinessEntity be = GetPropertyValue(property + "Ref") as BusinessEntity;
            if (be != null)
            {
                be.ShowDialog();
            }
            else
            {
                string name = GetDisplayName(property);
                throw new System.InvalidOperationException(string.Format(Business.Framework.Properties.Resources.KeineObjektReferenz, name));
            }
        }

        /// <summary>
        /// Die Methode SetModified
        /// </summary>
        public override void SetModified()
        {
            if (evdaniaSystem != null)
            {
                // While the system is filling from the database, loaded values are not marked as
                // modifications.
                if (evdaniaSystem.FillingFromDatabase)
                {
                    return;
                }
            }

            base.SetModified();

            // Wegen Performancegründen darf HasChanged nicht bei jedem SetModified auf true gesetzt werden
            if (stateModelDB == ERecordState.Modified && evdaniaSystem != null && (evdaniaSystem.ModelDatabase != null))
            {
                // Sets the flag only once, to avoid repeated writes to the database object.
                if (!(evdaniaSystem.ModelDatabase.HasChanged == true))
                {
                    evdaniaSystem.ModelDatabase.HasChanged = true;
                }
            }
        }

        /// <summary>
        /// Gibt einen Default Wert für eine Property zurück. (aus den Attributen)
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public virtual object GetDefaultValue(string property)
        {
            object val = null;
            if (property != null && property != string.Empty)
            {
                // Any reflection error results in null, which means "no default".
                try
                {
                    PropertyDescriptor pd = TypeDescriptor.GetProperties(this)[property];
                    if (pd != null)
                    {
                        AttributeCollection atts = pd.Attributes;
                        if (atts != null && atts.Count > 0)
                        {
                            DefaultValueAttribute dva = atts[typeof(DefaultValueAttribute)] as DefaultValueAttribute;
                            if (dva != null)
                            {
                                val = dva.Value;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return val;
        }

        /// <summary>
        /// Belegt die Properties der Objekte mit den Standardwerten, welche über [DefaultValue()] zugewiesen wurden.
        /// </summary>
        public virtual void SetDefaultValues()
        {
            Type tType = GetType();
            PropertyInfo[] tProps = tType.GetProperties();
            object val;
            for (int j = 0; j < tProps.Length; j++)
            {
                try
                {
                    val = GetDefaultValue(tProps[j].Name);
                    // A default value of null is never applied. Properties that fail to be set are
                    // skipped silently.
                    if (val != null)
                    {
                        tProps[j].SetValue(this, val, null);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Erzeugt für diese Property ein neues DataColumn Objekt
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public DataColumn CreateDataColumn(string property)
        {
            return CreateDataColumn(property, false);
        }

        /// <summary>
        /// Erzeugt für diese Property ein neues DataColumn Objekt
        /// </summary>
        /// <param name="property"></param>
        /// <param name="withunit"></param>
        /// <returns></returns>
        public DataColumn CreateDataColumn(string property, bool withunit)
        {
            DataColumn dc = new DataColumn();
            // Throws if no public property with this name exists.
            dc.DataType = GetType().GetProperty(property).PropertyType;
            dc.Caption = GetDisplayName(property);
            if (withunit == true)
            {
                dc.Caption = dc.Caption + " [" + GetUnit(property) + "]";
            }
            dc.ColumnName = property;
            return dc;
        }

        #region IValidateObject Members

        public override bool Validate()
        {
            base.Validate();

            foreach (ExtensionObject ext in extensions)
            {
                ext.Validate();
                // A modified extension marks the whole entity as modified for the model database.
                if (ext.StateModelDB == ERecordState.Modified)
                {
                    stateModelDB = ERecordState.Modified;
                }
            }

            // Records that opening the database already produced changes.
            if (stateModelDB == ERecordState.Modified && EvdaniaSystem.FillingFromDatabase)
            {
                EvdaniaSystem.ChangedWhileOpening = true;
            }

            // Always returns true; the results of the base and extension validations are not
            // passed on.
            return true;
        }

        public override bool ValidateClass()
        {
            base.ValidateClass();

            foreach (ExtensionObject ext in extensions)
            {
                ext.ValidateClass();
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Diese Methode ruft die BaseEntity-Methode und die Undo Methoden der ExtensionObjecte auf.
        /// </summary>
        public sealed override void Undo()
        {
            base.Undo();

            foreach (ExtensionObject ext in extensions)
            {
                ext.Undo();
            }
        }

        /// <summary>
        /// Diese Methode ruft die BaseEntity-Methode und die Accept Methoden der ExtensionObjecte auf.
        /// </summary>
        public sealed override void Accept()
        {
            base.Accept();

            foreach (ExtensionObject ext in extensions)
            {
                ext.Accept();
            }
        }
        /// <summary>
        /// Extensions
        /// </summary>
        public List<ExtensionObject> Extensions => extensions;

        /// <summary>
        /// Löscht alle Fehler mit einem bestimmten HashCode
        /// </summary>
        /// <param name="hashcodeRule"></param>
        public void ClearError(int hashcodeRule)
        {
            EvdaniaSystem.Validator.Clear(this, hashcodeRule);
        }

        public BusinessEntity ValidationEntity => this;

        /// <summary>
        /// Removing a key from the returned map is safe, because ExtensionMap builds a new
        /// dictionary on every call.
        /// </summary>
        public virtual Dictionary<string, string> GetExtensionMap(bool IsGips)
        {
            // zunächst alle und dann je nach Gipslizenz entfernen
            Dictionary<string, string> dict = ExtensionMap;

            if (!IsGips && dict.ContainsKey("GipsObjectExt"))
            {
                dict.Remove("GipsObjectExt");
            }

            return dict;
        }

        protected virtual Dictionary<string, string> ExtensionMap
        {
            get
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();

                Type me = GetType();
                foreach (Type t in me.GetInterfaces())
                {
                    // Interfaces that derive from IExtendedObject name an extension. The leading
                    // "I" is removed to get the key. Example: IFooExt gives the key "FooExt" with
                    // the display name of "FooExt_ClassName".
                    if (t.GetInterface(typeof(IExtendedObject).Name) != null)
                    {
                        dict.Add(t.Name.Substring(1), GetDisplayName(t.Name.Substring(1) + "_ClassName"));
                    }
                }

                return dict;
            }
        }

        /// <summary>
        /// Übergabe des Namens einer Extension und zurückliefern der enthaltenen Property-Namen
        /// </summary>
        /// <param name="nameExtension"></param>
        /// <returns></returns>
        public virtual List<string> GetPropertyNames(string nameExtension)
        {
            List<string> result = new List<string>();
            string interfaceName = "I" + nameExtension;
            // Looks up the interface from the extension name by adding the "I" prefix. An unknown
            // name gives an empty list.
            Type typInterface = GetType().GetInterface(interfaceName);

            if (typInterface is null)
            {
                return result;
            }

            var methods = GetType().GetInterfaceMap(typInterface).TargetMethods;
            foreach (MethodInfo info in methods)
            {
                // Only properties with a setter are listed; "set_" is 4 characters, so the
                // remaining part is the property name.
                if (info.Name.StartsWith("set_"))
                {
                    result.Add(info.Name.Substring(4));
                }
            }
            return result;
        }

        /// <summary>
        /// Übergabe des Namens einer Extension und zurückliefern der enthaltenen Dispaly-Propertynamen
        /// </summary>
        /// <param name="nameExtension"></param>
        /// <returns></returns>
        public virtual List<string> GetPropertyDisplayNames(string nameExtension)
        {
            List<string> result = new List<string>();
            string interfaceName = "I" + nameExtension;
            Type typInterface = GetType().GetInterface(interfaceName);

            if (typInterface is null)
            {
                return result;
            }

            var methods = GetType().GetInterfaceMap(typInterface).TargetMethods;
            foreach (MethodInfo info in methods)
            {
                if (info.Name.StartsWith("set_"))
                {
                    result.Add(GetDisplayName(info.Name.Substring(4)));
                }
            }
            return result;
        }
    }
}
