namespace Evdania.Business.Framework
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using System.Reflection;
    using System.Collections.Generic;
    using System.Drawing;
    using Evdania.Extran.Database;
    using Evdania.Business.Framework.Properties;
    using System.Linq;

    /// <summary>
    /// Basismodellklasse fuer Entities
    /// </summary>
    public abstract partial class BaseEntity : INotifyPropertyChanged, IDataErrorInfo
    {
        #region Membervariablen
        /// <summary>
        /// Der Status der Modelldatenbank des Datensatzes
        /// </summary>
        protected ERecordState stateModelDB;

        /// <summary>
        /// Der Status der Ergebnisdatenbank des Datensatzes
        /// </summary>
        protected ERecordState stateReportDB;

        /// <summary>
        /// Das Exportflag zum Export in die Ergebnisdatenbank
        /// </summary>
        protected bool export = true;

        /// <summary>
        /// Modelausgabe
        /// </summary>
        private bool? m_StammOutput = null;

        /// <summary>
        /// Ergebnisausgabe
        /// </summary>
        private bool? m_ResultOutput = null;

        /// <summary>
        /// Ergebnistabellenname
        /// </summary>
        private string m_ResultTable = string.Empty;

        /// <summary>
        /// Die Liste mit den Tabellennamen und den Regeln für den Export
        /// </summary>
        private static Dictionary<string, OutputInfo> listeTabelleName = new Dictionary<string, OutputInfo>();

        /// <summary>
        /// Schemalist
        /// </summary>
        private static Dictionary<Type, SchemaDefinition> schemaListe = new Dictionary<Type, SchemaDefinition>();

        /// <summary>
        /// Liste mit Fehlern
        /// </summary>
        private Dictionary<int, ValidateResult> errorList = new Dictionary<int, ValidateResult>();

        /// <summary>
        /// Flag, ob die Änderungen übernommen wurden
        /// </summary>
        protected bool isAccepted = true;

        #endregion Membervariablen

        #region Protected Klasse

        /// <summary>
        /// Ausgabeinfo der Tabelle
        /// </summary>
        private class OutputInfo
        {
            /// <summary>
            /// Tabelle
            /// </summary>
            public string Tabelle;

            /// <summary>
            /// Exportflag
            /// </summary>
            public bool output;

            /// <summary>
            /// Zeilenanzahl der Tabelle
            /// </summary>
            public int rowCount;
        }

        #endregion Protected Klasse

        #region Public Enum

        /// <summary>
        /// Enumeration des Persistenz-Status
        /// </summary>
        public enum ERecordState
        {
            /// <summary>Status anlegen</summary>
            Created,

            /// <summary>Status ändern</summary>
            Modified,

            /// <summary>Status unverändert</summary>
            Unchanged,

            /// <summary>Status löschen</summary>
            Deleted
        }

        #endregion Public Enum

        #region Properties

        /// <summary>
        /// Liste mit den aufgetretenen Fehlern
        /// </summary>
        public Dictionary<int, ValidateResult> ErrorList
        {
            get { return errorList; }
        }

        /// <summary>
        /// Status der Ergebnisdatenbank
        /// </summary>
        public ERecordState StateReportDB
        {
            get { return stateReportDB; }
        }

        /// <summary>
        /// Status der Modelldatenbank
        /// </summary>
        [EvdaniaMetaData("BaseEntity_StateModelDB", -1, false, false, true, false, false, -1, false)]
        public ERecordState StateModelDB
        {
            get { return stateModelDB; }
        }

        #endregion Properties

        #region ExportToDB

        /// <summary>
        /// Id der aktuellen Entität
        /// </summary>
        [DBModel("int")]
        [ResultOutput("int")]
        public virtual int Id
        {
            get
            {
                // The base returns 0 and ignores set; derived types have to override Id to store a
                // real key.
                return 0;
            }

            set
            {
            }
        }

        /// <summary>
        /// Das Exportflag zum Export in die Ergebnisdatenbank
        /// </summary>
        public bool Export
        {
            get { return export; }
            set { export = value; }
        }

        /// <summary>
        /// Führt für einen Datensatz einen Export in die Datenbank durch
        /// </summary>
        /// <typeparam name="DBAttributeTyp">Forderung DBAttribute</typeparam>
        /// <param name="db">Die Datenbank, in der die Datensätze gespeichert werden</param>
        /// <param name="state">Ref. des Status</param>
        /// <param name="tabelle">Tabellenname</param>
        public void ExportToDB<DBAttributeTyp>(DirectDatabase db, ref ERecordState state, string tabelle) where DBAttributeTyp : DBAttribute
        {
            // When the database is closed the call does nothing and the state is left as it was,
            // so the record is exported again on the next call.
            if (db.IsOpen)
            {
                try
                {
                    CheckId();
                    switch (state)
                    {
                        case ERecordState.Created:
                            DbCommand com = db.GetInsertCommand(tabelle);
                            ExecuteDbCommand<DBAttributeTyp>(com);
                            // After a successful insert the record is no longer new, so the next
                            // export of this state issues an update rather than a second insert.
                            state = ERecordState.Unchanged;

                            // The row count is raised only after ExecuteDbCommand returned; if the
                            // insert throws, the counter stays unchanged and the state stays
                            // Created.
                            DoIncrementRowCount(tabelle);

                            break;
                        case ERecordState.Modified:
                            DbCommand updateCommand = db.GetUpdateCommand(tabelle);
                            ExecuteDbCommand<DBAttributeTyp>(updateCommand);
                            state = ERecordState.Unchanged;

                            break;
                        case ERecordState.Deleted:
                            DbCommand deleteCommand = db.GetDeleteCommand(tabelle);
                            if (deleteCommand.Parameters.IndexOf("@Original_ID") >= 0)
                            {
                                deleteCommand.Parameters["@Original_ID"].Value = (object)Id;
                            }

                            deleteCommand.ExecuteNonQuery();

                            // The state is left at Deleted after the delete, so a second export
                            // with the same state runs the delete command again and lowers the row
                            // count a second time.
                            DoDecrementRowCount(tabelle);

                            break;
                    }
                }
                catch (Exception e)
                {
                    // Any failure, including one thrown by CheckId, is rethrown as
                    // EvdaniaDatabaseException whose message carries the display name, the Id and
                    // the inner message; the inner exception object itself is not attached.
                    string message = string.Format(Resources.FehlerBeimSpeichern, this.GetDisplayName(string.Empty), Id, e.Message);
                    throw new EvdaniaDatabaseException(message);
                }
            }
        }

        /// <summary>
        /// Exportieren in die Ergebnisdatenbank
        /// </summary>
        /// <param name="db">Ergebnisdatenbank</param>
        public virtual void ExportToResultDB(DirectDatabase db)
        {
            if (ResultOutput && export)
            {
                // ResultOutput is evaluated first, because it fills m_ResultTable from the
                // ResultOutputAttribute before ResultTable is read.
                ExportToDB<ResultOutputAttribute>(db, ref stateReportDB, ResultTable);
            }
        }

        /// <summary>
        /// Exportieren in die Modelldatenbank
        /// </summary>
        /// <param name="db">Modelldatenbank</param>
        public virtual void ExportToModelDB(DirectDatabase db)
        {
            if (ModelOutput)
            {
                // The model export also uses ResultTable; ModelOutput fills m_ResultTable from the
                // DBModelAttribute, so ModelOutput must be evaluated before this line reads the
                // table name.
                ExportToDB<DBModelAttribute>(db, ref stateModelDB, ResultTable);
            }
        }

        /// <summary>
        /// Setzt die Ergebnistabelle und aktiviert die Ergebnisausgabe
        /// </summary>
        /// <param name="tabelle">Tabellenname</param>
        public void SetTable(string tabelle)
        {
            // Setting the flag here stops ResultOutput from looking up the attribute later, so the
            // table given here is never overwritten by the attribute lookup.
            m_ResultOutput = true;
            m_ResultTable = tabelle;
        }

        /// <summary>
        /// Löst im ungünstigsten Fall eine Exception aus.
        /// Der Vollständigkeit halber :-)
        /// </summary>
        protected virtual void CheckId()
        {
        }

        #endregion ExportToDB

        #region Datensatz löschen und wieder herstellen

        /// <summary>
        /// Löschen des Datensatzes
        /// <para>Setzt den Datensatzzustand</para>
        /// </summary>
        public virtual void Delete()
        {
        }

        /// <summary>
        /// Umbenennen des Datensatzes in einer Mehrbenutzerdatenbank<br />
        /// Setzt keinen Datensatzzustand
        /// </summary>
        public virtual void DoRename()
        {
        }

        /// <summary>
        ///  Wiederherstellung des gelöschten Datensatzes
        /// <para>Setzt keinen Datensatzzustand</para>
        /// </summary>
        public virtual void UnDelete()
        {
            stateReportDB = ERecordState.Unchanged;
            stateModelDB = ERecordState.Unchanged;
        }

        #endregion Datensatz löschen und wieder herstellen

        #region Rowcounts

        /// <summary>
        /// Rowcount für die Tabelle erhöhen
        /// </summary>
        /// <param name="tabelle">Die Tabelle</param>
        protected void DoIncrementRowCount(string tabelle)
        {
            try
            {
                // A missing key throws KeyNotFoundException, and the catch then creates the entry;
                // the catch also swallows any other failure for the same key.
                listeTabelleName[tabelle].rowCount++;
            }
            catch (Exception)
            {
                OutputInfo info = new OutputInfo();
                info.Tabelle = tabelle;
                info.output = true;
                info.rowCount = 1;
                listeTabelleName.Add(tabelle, info);
            }
        }

        /// <summary>
        /// Rowcount für die Tabelle verringern
        /// </summary>
        /// <param name="tabelle">Die Tabelle</param>
        protected void DoDecrementRowCount(string tabelle)
        {
            try
            {
                listeTabelleName[tabelle].rowCount--;
            }
            catch (Exception)
            {
                OutputInfo info = new OutputInfo();
                info.Tabelle = tabelle;
                info.output = true;
                // When the table is not known yet, a decrement also starts the counter at 1, the
                // same as an increment; for example a first delete in an unseen table leaves
                // rowCount at 1, not -1.
                info.rowCount = 1;
                listeTabelleName.Add(tabelle, info);
            }
        }

        #endregion Rowcounts

        #region Read from db

        /// <summary>
        /// Lädt den Datensatz aus der Datenbank in die aktuelle Entitiy
        /// </summary>
        /// <typeparam name="DBAttributeTyp">
        /// Übermittlungstypparameter
        /// </typeparam>
        /// <param name="db">aktuelle Modelldatenbank</param>
        /// <param name="keyName">
        /// Name des Schlüssels für die Suche
        /// </param>
        /// <param name="keyValue">
        /// Wert des Schlüssels für die Suche
        /// </param>
        public virtual void ReadFromDB<DBAttributeTyp>(DirectDatabase db, string keyName, object keyValue) where DBAttributeTyp : DBAttribute
        {
            // Only the first matching row is loaded; with no match the entity and its states stay
            // untouched.
            DataTable table = db.GetTable(ResultTable, keyName, keyValue);

            if (table.Rows.Count > 0)
            {
                ReadFromDataRow<DBAttributeTyp>(table.Rows[0]);
            }
        }

        /// <summary>
        /// Liest die in den per Attribut markierten Member aktuellen Eigenschafts-Werte aus
        /// </summary>
        /// <typeparam name="DBAttributeTyp">Forderung DBAttribute</typeparam>
        /// <returns>Die Liste der relevanten Eigenschaftswerte</returns>
        private List<PropertyInfo> GetSchema<DBAttributeTyp>() where DBAttributeTyp : DBAttribute
        {
            SchemaDefinition sdef = null;
            // The schema is cached for each concrete type, and the result and model property lists
            // are each built only once and then reused.
            if (schemaListe.ContainsKey(this.GetType()))
            {
                sdef = schemaListe[this.GetType()];
            }
            else
            {
                sdef = new SchemaDefinition();
                schemaListe.Add(this.GetType(), sdef);
            }

            // die relevanten Propertys aller DBAttribute feststellen
            if (typeof(DBAttributeTyp) == typeof(ResultOutputAttribute))
            {
                if (sdef.ResultProperties == null)
                {
                    sdef.ResultProperties = new List<PropertyInfo>();
                    PropertyInfo[] pinfos = this.GetType().GetProperties();
                    foreach (PropertyInfo pi in pinfos)
                    {
                        // die ID keinesfalls mit einlesen
                        if (pi.Name == "Id")
                        {
                            continue;
                        }

                        // Nur veränderbare Eigenschaften zulassen
                        if (!pi.CanWrite)
                        {
                            continue;
                        }

                        // Properties named "...Ref" whose type name ends in "DO" are not read from
                        // a row; they hold object references rather than column values.
                        if (pi.Name.EndsWith("Ref") && pi.PropertyType.Name.EndsWith("DO"))
                        {
                            continue;
                        }

                        object[] oinfos = pi.GetCustomAttributes(typeof(DBAttributeTyp), false);
                        // A property that carries the attribute more than once is added once per
                        // attribute and is then read that many times.
                        foreach (object oi in oinfos)
                        {
                            sdef.ResultProperties.Add(pi);
                        }
                    }
                }

                return sdef.ResultProperties;
            }

            // Every attribute type other than ResultOutputAttribute uses the model list, and the
            // list is built from whichever type arrives first.
            if (sdef.ModellProperties == null)
            {
                sdef.ModellProperties = new List<PropertyInfo>();
                PropertyInfo[] pinfos = this.GetType().GetProperties();
                foreach (PropertyInfo pi in pinfos)
                {
                    // die ID keinesfalls mit einlesen
                    if (pi.Name == "Id")
                    {
                        continue;
                    }

                    // Nur veränderbare Eigenschaften zulassen
                    if (!pi.CanWrite)
                    {
                        continue;
                    }

                    if (pi.Name.EndsWith("Ref") && pi.PropertyType.Name.EndsWith("DO"))
                    {
                        continue;
                    }

                    object[] oinfos = pi.GetCustomAttributes(typeof(DBAttributeTyp), false);
                    foreach (object oi in oinfos)
                    {
                        sdef.ModellProperties.Add(pi);
                    }
                }
            }

            return sdef.ModellProperties;
        }

        /// <summary>
        /// Übernahme der Werte eines Datensatzes in das Entity
        /// </summary>
        /// <typeparam name="DBAttributeTyp">DBAttribute Subclass</typeparam>
        /// <param name="row">Quelle</param>
        public virtual void ReadFromDataRow<DBAttributeTyp>(DataRow row) where DBAttributeTyp : DBAttribute
        {
            // copyOld is set before the values are assigned, so that any SetModified called by the
            // property setters does not take an undo snapshot of half-loaded values; Accept at the
            // end clears it again.
            copyOld = true;
            SetPropertyValue(this.GetType().GetProperty("Id"), row["Id"]);
            foreach (PropertyInfo pi in GetSchema<DBAttributeTyp>())
            {
                // Every property in the schema must have a column of the same name in the row; a
                // missing column makes the row indexer throw.
                object wert = row[pi.Name];
                if (wert == System.DBNull.Value)
                {
                    SetPropertyValue(pi, null);
                }
                else if (pi.PropertyType == typeof(List<string>))
                {
                    SetPropertyValue(pi, BLOBConverter.BLOB2ListString((byte[])wert));
                }
                else if (pi.PropertyType == typeof(List<double>))
                {
                    SetPropertyValue(pi, BLOBConverter.BLOB2ListDouble((byte[])wert));
                }
                else if (pi.PropertyType == typeof(List<int>))
                {
                    SetPropertyValue(pi, BLOBConverter.BLOB2ListInt((byte[])wert));
                }
                else if (pi.PropertyType == typeof(List<EvdaniaKeyValuePair<TimeSpan, double>>))
                {
                    SetPropertyValue(pi, BLOBConverter.BLOB2ListTimeSpanDouble((byte[])wert));
                }
                else if (pi.PropertyType == typeof(Bitmap) && !(wert is int))
                {
                    SetPropertyValue(pi, BLOBConverter.BLOB2Bitmap((byte[])wert));
                }
                else if (pi.PropertyType == typeof(TimeSpan))
                {
                    // TimeSpan columns are stored as minutes in a double; for example 90.0 becomes
                    // 1:30:00. A column that is not a boxed double makes the cast throw.
                    SetPropertyValue(pi, TimeSpan.FromMinutes((double)wert));
                }
                else if (pi.PropertyType == typeof(byte) || pi.PropertyType == typeof(byte?))
                {
                    SetPropertyValueByte(pi, wert);
                }
                else
                {
                    SetPropertyValue(pi, wert);
                }
            }

            // Only the state of the database that was actually read from is reset to Unchanged.
            if (typeof(DBAttributeTyp) == typeof(ResultOutputAttribute))
            {
                stateReportDB = ERecordState.Unchanged;
            }

            if (typeof(DBAttributeTyp) == typeof(DBModelAttribute))
            {
                stateModelDB = ERecordState.Unchanged;
            }

            Accept();
        }

        /// <summary>
        /// Setzt den Wert für Property der aktuellen entität
        /// </summary>
        /// <param name="p">Das Property, das gesetzt werden soll</param>
        /// <param name="wert">Der Wert der im ersten Argument übergebenen Property</param>
        private void SetPropertyValueByte(PropertyInfo p, object wert)
        {
            if (wert == null)
            {
                SetPropertyValue(p, null);
                return;
            }

            byte byte1;
            byte byte2;
            // The unboxing cast throws unless wert is a boxed short.
            FromShort((short)wert, out byte1, out byte2);
            // byte1 equals the value only when the short is in the range 0 to 255; for example 9
            // gives byte2 0 and byte1 9, so a byte is stored. For 300, byte2 is 1 and byte1 is 44,
            // so the boxed short is passed on unchanged instead.
            SetPropertyValue(p, (short)wert == byte1 ? (object)byte1 : wert);
        }

        /// <summary>
        /// Ein Short in zwei Bytes zerlegen
        /// </summary>
        /// <param name="number">die Zahl die aufgeteilt werden soll</param>
        /// <param name="byte1">das erzeugte position 0 Byte</param>
        /// <param name="byte2">das erzeugte position 1 Byte</param>
        private void FromShort(short number, out byte byte1, out byte byte2)
        {
            // The split is by 8 bits; for example 0x012A gives byte2 1 and byte1 42.
            byte2 = (byte)(number >> 8);
            short x = (short)(byte2 << 8);
            byte1 = (byte)(number - x);
        }
        #endregion Read from db

        #region ExportToDB

        /// <summary>
        /// Prüft alle Referenzen auf existierende Zielrecords
        /// </summary>
        public virtual void CheckReferences()
        {
        }

        /// <summary>
        /// Referenz löschen
        /// </summary>
        /// <param name="be">Entität dessen Bezug gelöscht werden soll</param>
        public void ClearReference(IBusinessEntity be)
        {
            foreach (PropertyInfo pi in this.GetType().GetProperties())
            {
                if (pi.CanWrite)
                {
                    if (pi.PropertyType == be.GetType() || be.GetType().IsSubclassOf(pi.PropertyType))
                    {
                        // References are compared by identity; only properties that hold exactly
                        // this instance are cleared.
                        object propertyValue = pi.GetValue(this, null);
                        if (propertyValue == be)
                        {
                            pi.SetValue(this, null, null);
                        }
                    }
                }
            }

            // The references are checked again after clearing, so that overrides can react to the
            // null values.
            CheckReferences();
        }

        /// <summary>
        /// Löst die angegebene Datenbankoperation aus.<br/>
        /// Für einen Einfügevorgang werden die Werte aus den geschützten Member verwendet
        /// </summary>
        /// <typeparam name="DBAttributeTyp">Forderung DBAttribute</typeparam>
        /// <param name="command">Der Datenbank Command</param>
        protected virtual void ExecuteDbCommand<DBAttributeTyp>(DbCommand command) where DBAttributeTyp : DBAttribute
        {
            foreach (PropertyInfo pi in this.GetType().GetProperties())
            {
                if (pi.GetCustomAttributes(typeof(DBAttributeTyp), false).Length > 0)
                {
                    // Parameter names are the upper-cased property names with "@"; a property
                    // carrying the attribute that has no matching parameter makes the indexer
                    // throw.
                    string parameterName = string.Format("@{0}", pi.Name.ToUpper());
                    // A TimeSpan is written as minutes, as ReadFromDataRow reads it back.
                    object value = pi.GetValue(this, null);
                    command.Parameters[parameterName].Value = value is TimeSpan ? (object)((TimeSpan)value).TotalMinutes : value;
                }
            }

            if (command.Parameters.IndexOf("@Original_ID") >= 0)
            {
                command.Parameters["@Original_ID"].Value = (object)Id;
            }

            command.ExecuteNonQuery();
        }

        #endregion ExportToDB

        #region Hilfsfunktionen
        #region Modelloutput

        /// <summary>
        /// Gibt einen Wert an ob ein Objekt in die Modelldatenbank zu sichern ist
        /// </summary>
        protected virtual bool ModelOutput
        {
            get
            {
                if (!m_StammOutput.HasValue)
                {
                    // The result is stored after the first call, so changes to attributes or to
                    // the cache are not seen later by this instance.
                    m_StammOutput = false;

                    Type type = this.GetType();
                    OutputInfo info = null;
                    // The cache is keyed by the short type name, so two types with the same name
                    // in different namespaces share one entry. ModelOutput and ResultOutput also
                    // share this cache, so whichever property runs first for a type fixes both the
                    // table name and the flag that the other one then reads.
                    if (!listeTabelleName.TryGetValue(type.Name, out info))
                    {
                        while (type != null)
                        {
                            object[] objekte = type.GetCustomAttributes(typeof(DBModelAttribute), false);
                            if (objekte.Count() > 0)
                            {
                                m_StammOutput = true;
                                m_ResultTable = ((objekte[0] as DBModelAttribute) as DBAttribute).Hinweis;
                                info = new OutputInfo();
                                info.Tabelle = m_ResultTable;
                                info.output = m_StammOutput.Value;
                                listeTabelleName.Add(type.Name, info);
                                break;
                            }

                            // The search walks up the base types until one carries the attribute
                            // or is already cached; a derived type found this way is not added to
                            // the cache itself.
                            type = type.BaseType;
                            if (type != null && listeTabelleName.TryGetValue(type.Name, out info))
                            {
                                m_StammOutput = info.output;
                                m_ResultTable = info.Tabelle;
                                break;
                            }
                        }
                    }
                    else
                    {
                        m_StammOutput = info.output;
                        m_ResultTable = info.Tabelle;
                    }
                }

                return m_StammOutput.Value;
            }
        }

        #endregion Modelloutput
        #region Resultoutput

        /// <summary>
        /// Gibt einen Wert an, ob ein Objekt in die Ergebnisdatenbank gesichert werden soll
        /// </summary>
        protected virtual bool ResultOutput
        {
            get
            {
                if (!m_ResultOutput.HasValue)
                {
                    m_ResultOutput = false;

                    Type type = this.GetType();
                    OutputInfo info = null;
                    if (!listeTabelleName.TryGetValue(type.Name, out info))
                    {
                        while (type != null)
                        {
                            object[] objekte = type.GetCustomAttributes(typeof(ResultOutputAttribute), false);
                            if (objekte.Count() > 0)
                            {
                                m_ResultOutput = true;
                                m_ResultTable = ((objekte[0] as ResultOutputAttribute) as DBAttribute).Hinweis;
                                info = new OutputInfo();
                                info.Tabelle = m_ResultTable;
                                info.output = m_ResultOutput.Value;
                                listeTabelleName.Add(type.Name, info);
                                break;
                            }

                            type = type.BaseType;
                            if (type != null && listeTabelleName.TryGetValue(type.Name, out info))
                            {
                                m_ResultOutput = info.output;
                                m_ResultTable = info.Tabelle;
                                break;
                            }
                        }
                    }
                    else
                    {
                        m_ResultOutput = info.output;
                        m_ResultTable = info.Tabelle;
                    }
                }

                return m_ResultOutput.Value;
            }
        }

        #endregion Resultoutput
        #region ResultTable

        /// <summary>
        /// Gibt die Ergebnisdatenbanktabelle an
        /// </summary>
        protected virtual string ResultTable
        {
            get { return m_ResultTable; }
        }

        #endregion ResultTable
        #region Status

        /// <summary>
        /// Entität als verändert markieren
        /// </summary>
        public virtual void SetModified()
        {
            // Only Unchanged moves to Modified; Created and Deleted are kept, so a new record is
            // still inserted rather than updated.
            if (stateModelDB == ERecordState.Unchanged)
            {
                stateModelDB = ERecordState.Modified;
            }

            if (stateReportDB == ERecordState.Unchanged)
            {
                stateReportDB = ERecordState.Modified;
            }

            if (!copyOld)
            {
                // The undo snapshot is taken once per edit cycle: for existing records always, for
                // new records only when the last change was accepted. isAccepted then stays false
                // until Accept or Undo.
                if (!IsNew() || (IsNew() && IsAccepted))
                {
                    copyOld = true;
                    Copy2Old();
                    isAccepted = false;
                }
            }
        }

        /// <summary>
        /// Entität als neu markieren
        /// </summary>
        public virtual void SetCreated()
        {
            // A record marked as deleted is not changed back to new by this call.
            if (stateModelDB != ERecordState.Deleted)
            {
                stateModelDB = ERecordState.Created;
            }

            if (stateReportDB != ERecordState.Deleted)
            {
                stateReportDB = ERecordState.Created;
            }
        }

        /// <summary>
        /// Entität als gelöscht markieren
        /// </summary>
        public virtual void SetDeleted()
        {
            stateReportDB = ERecordState.Deleted;
            stateModelDB = ERecordState.Deleted;
        }

        #endregion Status
        #endregion Hilfsfunktionen

        #region Datensatzzustandsabfragen

        /// <summary>
        /// Prüft, ob die Entität als gelöscht markiert sind, d.h. nicht mehr am Debug-Wizard angezeigt werden sollen
        /// <para>Wird die Entität in die Online DB gesichert, werden alle gesetzten Datensatzzustände wieder bereinigt.</para>
        /// </summary>
        /// <returns>Wahr, wenn die Entität gelöscht ist</returns>
        public bool IsDeleted()
        {
            // Only the model database state is checked; the report state is ignored here.
            return (this.stateModelDB == ERecordState.Deleted);
        }

        /// <summary>
        /// Prüft, ob die Entität in beiden Datenbanken als neu markiert ist
        /// <para>Wird die Entität in die Online DB gesichert, werden alle gesetzten Datensatzzustände wieder bereinigt.</para>
        /// </summary>
        /// <returns>Wahr, wenn die Entität neu angelegt ist</returns>
        public bool IsNew()
        {
            // The record counts as new only if it is Created in both databases.
            return (this.stateModelDB == ERecordState.Created && this.stateReportDB == ERecordState.Created);
        }

        #endregion Datensatzzustandsabfragen

        #region Eigenschaften manipulieren

        /// <summary>
        /// gibt den Wert für Property der aktuellen entität
        /// </summary>
        /// <param name="property">Neuer Eigenschaftswert</param>
        /// <returns>das Property, das gesetzt werden soll</returns>
        public object GetPropertyValue(string property)
        {
            Type type = this.GetType();
            PropertyInfo prop = type.GetProperty(property);
            if (prop != null)
            {
                return prop.GetValue(this, null);
            }

            return null;
        }

        /// <summary>
        /// Setzt den Wert für Property der aktuellen entität
        /// <para>Setzt den Datensatzzustand auf geändert</para>
        /// </summary>
        /// <param name="property">Zu manipulierende Eigenschaft</param>
        /// <param name="val">Neuer Eigenschaftswert</param>
        public void SetPropertyValue(string property, object val)
        {
            Type type = this.GetType();

            PropertyInfo prop = type.GetProperty(property);
            SetPropertyValue(prop, val);
        }

        /// <summary>
        /// Setzt den Wert für Property der aktuellen entität
        /// <para>Setzt den Datensatzzustand auf geändert</para>
        /// </summary>
        /// <param name="propertyInfo">Das Property, das gesetzt werden soll</param>
        /// <param name="val">Der Wert der im ersten Argument übergebenen Property</param>
        private void SetPropertyValue(PropertyInfo propertyInfo, object val)
        {
            try
            {
                // DBNull is turned into null before the value is assigned.
                if (val == DBNull.Value)
                {
                    val = null;
                }
                else if (val != null)
                {
                    if (propertyInfo.PropertyType == typeof(bool) && val is short)
                    {
                        // Only the value 1 maps to true; any other short, for example -1, maps to
                        // false.
                        val = ((short)val == 1) ? true : false;
                    }
                    else if (propertyInfo.PropertyType == typeof(bool?) && val is short)
                    {
                        val = ((short)val == 1) ? true : false;
                    }
                    else if (val is double && propertyInfo.PropertyType.IsValueType && propertyInfo.PropertyType.FullName.Contains("System.Int32"))
                    {
                        int iValue = 0;
                        // The double is converted through its string form, so only whole numbers
                        // convert; for example 3.5 does not parse, stays a double, and the
                        // assignment then fails quietly.
                        if (Int32.TryParse(val.ToString(), out iValue))
                        {
                            val = iValue;
                        }
                    }
                }

                // A failing assignment, a null propertyInfo, or an exception thrown by the setter
                // are all swallowed, so an unknown property name leaves the entity silently
                // unchanged.
                propertyInfo.SetValue(this, val, null);
            }
            catch (Exception)
            {
            }
        }

        #endregion Eigenschaften manipulieren

        #region Datenbank anlegen

        /// <summary>
        /// Erzeugen der Ergebnisdatenbank
        /// </summary>
        /// <param name="db">Ergebnisdatenbank</param>
        public static void CreateReportDatabase(DirectDatabase db)
        {
            CreateDatabase<ResultOutputAttribute>(db);
        }

        /// <summary>
        /// Erzeugen der Modelldatenbank
        /// </summary>
        /// <param name="db">Modelldatenbank</param>
        public static void CreateModelDatabase(DirectDatabase db)
        {
            CreateDatabase<DBModelAttribute>(db);
        }

        #endregion Datenbank anlegen

        #region Kopieren

        /// <summary>
        /// Flag, ob die alten Values gespeichert werden sollen
        /// </summary>
        private bool copyOld = false;

        /// <summary>
        /// Alte Werte in Speicher Kopieren
        /// </summary>
        protected virtual void Copy2Old()
        {
        }

        /// <summary>
        /// Alte Werte aus Speicher kopieren
        /// </summary>
        protected virtual void CopyFromOld()
        {
        }
        #endregion Kopieren

        #region Create Entities

        /// <summary>
        /// Erzeugt eine Entity dynamisch nur mit dem Namen des Types
        /// </summary>
        /// <typeparam name="T">Die Entity, muss von BaseEntity geerbt sein.</typeparam>
        /// <returns>
        /// Die Entity, als Objekt
        /// </returns>
        public static T CreateEntity<T>() where T : BaseEntity
        {
            return Activator.CreateInstance<T>();
        }

        /// <summary>
        /// Erzeugt eine Entity dynamisch nur mit dem Namen des Types
        /// </summary>
        /// <param name="typ">Die Entity, muss von BaseEntity geerbt sein.</param>
        /// <returns>Die Entity</returns>
        public static BaseEntity CreateEntity(Type typ)
        {
            // Erstellung des Objektes, das gerade im Wizard angezeigt wird
            return Activator.CreateInstance(typ) as BaseEntity;
        }

        /// <summary>
        /// Erzeugt eine Entity dynamisch nur mit dem Namen des Types
        /// </summary>
        /// <param name="className">Classname ohne Namespace</param>
        /// <returns>Die Entity, als Objekt</returns>
        public static BaseEntity CreateEntity(string className)
        {
            Type typ = GetType(className);
            if (typ == null)
            {
                return null;
            }

            return CreateEntity(typ);
        }

        /// <summary>
        /// Gibt den Typ, mit dem angegebenen Namen
        /// </summary>
        /// <param name="className">Classname ohne Namespace</param>
        /// <returns>Der Typ</returns>
        public static Type GetType(string className)
        {
            // Only types in this fixed namespace and assembly are found; an unknown name returns
            // null and CreateEntity then returns null too.
            return System.Type.GetType("Evdania.Extran.Data.DataObjects." + className + ",Extran.Data.DataObjects");
        }

        #endregion Create BaseEntities

        #region Metadaten

        /// <summary>
        /// Liefert die Einheit einer Eigenschaft
        /// </summary>
        /// <typeparam name="T">Die Entity</typeparam>
        /// <param name="property">Die Eigenschaft</param>
        /// <returns>Die Einheit der Eigenschaft</returns>
        public static string GetUnit<T>(string property) where T : BaseEntity
        {
            // A throw-away instance is created only to read its metadata, so T needs a public
            // parameterless constructor.
            T ret = CreateEntity<T>();
            return ret.GetUnit(property);
        }

        /// <summary>
        /// Liefert den Anzeigenamen der Klasse
        /// </summary>
        /// <typeparam name="T">Die Entity</typeparam>
        /// <param name="property">Die Eigenschaft, Angabe ignoriert</param>
        /// <returns>Der Anzeigename</returns>
        public static string GetDisplayName<T>(string property) where T : BaseEntity
        {
            T ret = CreateEntity<T>();
            return ret.GetDisplayName(property);
        }

        /// <summary>
        /// Liefert den Anzeigenamen der Klasse
        /// </summary>
        /// <typeparam name="T">Die Entity</typeparam>
        /// <param name="property">Die Eigenschaft, Angabe ignoriert</param>
        /// <returns>Die Beschreibung</returns>
        public static string GetDescription<T>(string property) where T : BaseEntity
        {
            T ret = CreateEntity<T>();
            return ret.GetDescription(property);
        }

        /// <summary>
        /// Liefert den Anzeigenamen für die Eigenschaft
        /// </summary>
        /// <param name="property">Die Eigenschaft</param>
        /// <returns>Der Anzeigename</returns>
        public virtual string GetDescription(string property)
        {
            try
            {
                if (!string.IsNullOrEmpty(property))
                {
                    // A missing property or missing attribute throws NullReferenceException, which
                    // the catch turns into an empty string.
                    return (TypeDescriptor.GetProperties(this)[property].Attributes[typeof(DescriptionAttribute)] as DescriptionAttribute).Description;
                }

                return (TypeDescriptor.GetAttributes(this)[typeof(DescriptionAttribute)] as DescriptionAttribute).Description;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Liefert die Einheit einer Eigenschaft
        /// </summary>
        /// <param name="property">Die Eigenschaft</param>
        /// <returns>Die Einheit einer Eigenschaft</returns>
        public virtual string GetUnit(string property)
        {
            try
            {
                if (!string.IsNullOrEmpty(property))
                {
                    try
                    {
                        return (TypeDescriptor.GetProperties(this)[property].Attributes[typeof(UnitAttribute)] as UnitAttribute).Text;
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                }
            }
            catch
            {
                return string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// Liefert den Anzeigenamen der Klasse
        /// </summary>
        /// <param name="property">Die Eigenschaft</param>
        /// <returns>Der Anzeigename</returns>
        public virtual string GetDisplayName(string property)
        {
            string ret = string.Empty;

            if (!string.IsNullOrEmpty(property))
            {
                ret = property;
            }
            else
            {
                // Without a property name, the class name from the type descriptor is returned;
                // with one, the name itself is returned unchanged.
                ret = TypeDescriptor.GetClassName(this);
            }

            return ret;
        }

        /// <summary>
        /// Liefert den Anzeigenamen der Klasse
        /// </summary>
        [EvdaniaMetaData("BaseEntity_Objektart", -1, false, false, true, false, false, -1, false)]
        public string Objektart
        {
            get { return GetDisplayName(null); }
        }

        /// <summary>
        /// Gibt den Classnamen zurück
        /// </summary>
        /// <returns>Der Classname</returns>
        public virtual string GetClassName()
        {
            return this.GetType().Name;
        }

        /// <summary>
        /// Gibt die HelpkontextID für die Property wieder (noch nicht implementiert)
        /// </summary>
        /// <returns>Die HelpId</returns>
        public virtual int GetHelpId()
        {
            return 0;
        }

        /// <summary>
        /// Liefert die Anzahl der Stellen nach dem Komma
        /// </summary>
        /// <param name="property">Die Property</param>
        /// <returns>Die Anzahl der Stellen nach dem Komma</returns>
        public int GetFractionalDigits(string property)
        {
            int ret = -1;
            if (!string.IsNullOrEmpty(property))
            {
                try
                {
                    EvdaniaMetaDataAttribute cs = TypeDescriptor.GetProperties(this)[property].Attributes[typeof(EvdaniaMetaDataAttribute)] as EvdaniaMetaDataAttribute;
                    if (cs != null)
                    {
                        ret = cs.FractionalDigits;
                    }
                }
                catch (Exception)
                {
                    ret = -1;
                }
            }
            return ret;
        }

        /// <summary>
        /// Liefert die Readonly-Eigenschaft für den Wizard
        /// </summary>
        /// <param name="property">Die Property</param>
        /// <returns>Die Einheit der Readonly-Eigenschaft</returns>
        public bool GetGUIReadOnly(string property)
        {
            bool ret = false;

            if (!string.IsNullOrEmpty(property))
            {
                try
                {
                    EvdaniaMetaDataAttribute cs = TypeDescriptor.GetProperties(this)[property].Attributes[typeof(EvdaniaMetaDataAttribute)] as EvdaniaMetaDataAttribute;
                    if (cs != null)
                    {
                        ret = cs.ReadOnlyEditor;
                    }
                }
                catch (Exception)
                {
                    ret = false;
                }
            }
            // A property that is not marked read-only is still reported as read-only when it is
            // calculated.
            if (!ret)
            {
                return GetCalculated(property);
            }

            return ret;
        }

        /// <summary>
        /// Liefert die Sichtbarkeit der Eigenschaft für die GUI
        /// </summary>
        /// <param name="property">Die Eigenschaft</param>
        /// <returns>Eigenschaft Sichtbarkeit</returns>
        public virtual bool GetGUIVisibility(string property)
        {
            bool ret = false;

            if (!string.IsNullOrEmpty(property))
            {
                try
                {
                    EvdaniaMetaDataAttribute cs = TypeDescriptor.GetProperties(this)[property].Attributes[typeof(EvdaniaMetaDataAttribute)] as EvdaniaMetaDataAttribute;
                    if (cs == null)
                    {
                        // A property without metadata is hidden.
                        return false;
                    }

                    ret = cs.Visible;
                }
                catch (Exception)
                {
                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// Gibt einen Wert an, ob mehrere Referenzen zur Eigenschaft zugeordnet werden können
        /// </summary>
        /// <param name="property">Die betroffene Eigenschaft</param>
        /// <returns>Eigenschaft MultipleAssign</returns>
        public bool GetGUIMultipleAssign(string property)
        {
            bool ret = false;

            if (!string.IsNullOrEmpty(property))
            {
                try
                {
                    EvdaniaMetaDataAttribute cs = TypeDescriptor.GetProperties(this)[property].Attributes[typeof(EvdaniaMetaDataAttribute)] as EvdaniaMetaDataAttribute;
                    if (cs != null)
                    {
                        ret = cs.MultipleAssign;
                    }
                }
                catch (Exception)
                {
                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// Gibt einen Wert an, ob auf die Eigenschaft über den Lookup-Stub geprüft werden soll
        /// </summary>
        /// <param name="property">Die betroffene Eigenschaft</param>
        /// <returns>Eigenschaft HasReference</returns>
        public bool HasReference(string property)
        {
            bool ret = false;

            if (!string.IsNullOrEmpty(property))
            {
                try
                {
                    EvdaniaMetaDataAttribute cs = TypeDescriptor.GetProperties(this)[property].Attributes[typeof(EvdaniaMetaDataAttribute)] as EvdaniaMetaDataAttribute;
                    if (cs != null)
                    {
                        ret = cs.HasReference;
                    }
                }
                catch (Exception)
                {
                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// Liefert die ReadOnly-Eigenschaft für den Wizard
        /// </summary>
        /// <param name="property">Die Property</param>
        /// <returns>Besitzt die Property eine Berechnungsvorschrift</returns>
        public bool GetCalculated(string property)
        {
            bool ret = false;

            if (!string.IsNullOrEmpty(property))
            {
                try
                {
                    EvdaniaMetaDataAttribute cs = TypeDescriptor.GetProperties(this)[property].Attributes[typeof(EvdaniaMetaDataAttribute)] as EvdaniaMetaDataAttribute;
                    if (cs != null)
                    {
                        ret = cs.Calculated;
                    }
                }
                catch (Exception)
                {
                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// Liefert den Optional-Status aus dem Attribut
        /// </summary>
        /// <param name="property">Eigenschaft</param>
        /// <returns>Der Optionalstatus</returns>
        public bool GetOptional(string property)
        {
            if (!string.IsNullOrEmpty(property))
            {
                try
                {
                    EvdaniaMetaDataAttribute cs = TypeDescriptor.GetProperties(this)[property].Attributes[typeof(EvdaniaMetaDataAttribute)] as EvdaniaMetaDataAttribute;
                    if (cs != null)
                    {
                        return cs.Optional;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Liefert die Maximale Länge für die Eigenschaft
        /// </summary>
        /// <param name="property">Die Eigenschaft</param>
        /// <returns>Die Länge</returns>
        public int GetMaxLength(string property)
        {
            int ret = -1;
            if (!string.IsNullOrEmpty(property))
            {
                try
                {
                    EvdaniaMetaDataAttribute cs = TypeDescriptor.GetProperties(this)[property].Attributes[typeof(EvdaniaMetaDataAttribute)] as EvdaniaMetaDataAttribute;
                    if (cs != null)
                    {
                        ret = cs.MaxLength;
                    }
                }
                catch (Exception)
                {
                }
            }
            return ret;
        }

        /// <summary>
        /// Speichert die Rowcounts in der Datenbank
        /// </summary>
        /// <param name="db">Datenbank</param>
        public static void SaveRowCounts(DirectDatabase db)
        {
            // The row counts are shared by all entities in the process because listeTabelleName is
            // static; each counter is checked against a SELECT COUNT on the table before it is
            // written back.
            foreach (KeyValuePair<string, OutputInfo> keypair in listeTabelleName)
            {
                if (keypair.Value.output)
                {
                    // Keys containing "$" are skipped and never written to the row count table.
                    if (!keypair.Key.Contains("$"))
                    {
                        try
                        {
                            int count = db.GetRowCountFromSelectCount(keypair.Key);
                            if (count != keypair.Value.rowCount)
                            {
                                keypair.Value.rowCount = count;
                            }
                        }
                        catch (Exception)
                        {
                        }

                        // If the count query fails, the value kept in memory is written instead of
                        // the counted one.
                        db.SetRowCountTable(keypair.Key, keypair.Value.rowCount);
                    }
                }
            }
        }
        #endregion Create Entities

        #region IDataErrorInfo

        /// <summary>
        /// Löscht alle Fehlereinträge
        /// </summary>
        internal void InternalClearErrors()
        {
            errorList.Clear();
        }

        /// <summary>
        /// Sucht nach Fehlereinträgen
        /// </summary>
        /// <param name="hashcodePart">Hashwert des Parameters</param>
        /// <returns>Fehleinträge für den Parameter</returns>
        internal ValidateResult InternalFindError(int hashcodePart)
        {
            List<ValidateResult> results =
                (from ent in errorList
                 where ent.Value.HashCodePart == hashcodePart
                 select ent.Value).ToList<ValidateResult>();

            if (results != null && results.Count > 0)
            {
                // At most one entry can match, because the dictionary key is HashCodePart itself.
                return results.First<ValidateResult>();
            }

            return null;
        }

        /// <summary>
        /// Wird aufgerufen bei Fehlerauftreten
        /// </summary>
        /// <param name="result">Validierungsergebnis</param>
        public virtual void ValidationFailed(ValidateResult result)
        {
        }

        /// <summary>
        /// Füge einen Fehlereintrag zur Liste hinzu
        /// </summary>
        /// <param name="result">Fehlerinfo</param>
        internal void InternalAddError(ValidateResult result)
        {
            // Each HashCodePart keeps at most one entry; a new result replaces the old one instead
            // of throwing on a duplicate key.
            InternalRemoveError(result.HashCodePart);

            errorList.Add(result.HashCodePart, result);

            ValidationFailed(result);
        }

        /// <summary>
        /// Entferne den Fehler anhand des Hashwertes
        /// </summary>
        /// <param name="hashCode">Hashwert der Eigenschaft</param>
        internal void InternalRemoveError(int hashCode)
        {
            errorList.Remove(hashCode);
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// Prüft, ob es Fehlereinträge gibt
        /// </summary>
        public bool HasErrors
        {
            get { return errorList.Count > 0; }
        }

        /// <summary>
        /// Die größte Schwere der Fehlermeldungen
        /// </summary>
        public int LargestMessageSeverity
        {
            get
            {
                // The levels, highest first, are Fatal 4, Error 3, Warning 2 and Information 1; 0
                // means there are no entries.
                if (ErrorList.Any<KeyValuePair<int, ValidateResult>>(delegate (KeyValuePair<int, ValidateResult> item) { return item.Value.Typ == ValidationType.Fatal; }))
                {
                    return 4;
                }

                if (ErrorList.Any<KeyValuePair<int, ValidateResult>>(delegate (KeyValuePair<int, ValidateResult> item) { return item.Value.Typ == ValidationType.Error; }))
                {
                    return 3;
                }

                if (ErrorList.Any<KeyValuePair<int, ValidateResult>>(delegate (KeyValuePair<int, ValidateResult> item) { return item.Value.Typ == ValidationType.Warning; }))
                {
                    return 2;
                }

                if (ErrorList.Any<KeyValuePair<int, ValidateResult>>(delegate (KeyValuePair<int, ValidateResult> item) { return item.Value.Typ == ValidationType.Information; }))
                {
                    return 1;
                }

                return 0;
            }
        }

        /// <summary>
        /// Liefert den Fehlertext
        /// </summary>
        /// <param name="property">Name der Eigenschaft</param>
        /// <returns>Der Fehlertext</returns>
        private string GetColumnError(string property)
        {
            System.Text.StringBuilder strError = new System.Text.StringBuilder();
            foreach (KeyValuePair<int, ValidateResult> eintrag in errorList)
            {
                // An empty property name collects the messages of all properties, each with a
                // property prefix; a null name throws on Length unless an entry matches first.
                if (eintrag.Value.PropertyName == property || property.Length == 0)
                {
                    // Only Error and Fatal go into the error text; Warning and Information go into
                    // GetColumnWarning.
                    if (eintrag.Value.Typ == ValidationType.Error || eintrag.Value.Typ == ValidationType.Fatal)
                    {
                        if (strError.Length > 0)
                        {
                            strError.Append("\n");
                        }

                        if (property.Length == 0)
                        {
                            strError.Append(eintrag.Value.Property);
                            strError.Append(": ");
                        }

                        strError.Append(eintrag.Value.Message);
                    }
                }
            }

            return strError.ToString();
        }

        /// <summary>
        /// Liefert den Warntext
        /// </summary>
        /// <param name="property">Name der Eigenschaft</param>
        /// <returns>Der Warntext</returns>
        public string GetColumnWarning(string property)
        {
            System.Text.StringBuilder strWarning = new System.Text.StringBuilder();
            foreach (KeyValuePair<int, ValidateResult> eintrag in errorList)
            {
                if (eintrag.Value.PropertyName == property || property.Length == 0)
                {
                    if (eintrag.Value.Typ == ValidationType.Warning || eintrag.Value.Typ == ValidationType.Information)
                    {
                        if (strWarning.Length > 0)
                        {
                            strWarning.Append("\n");
                        }

                        if (property.Length == 0)
                        {
                            strWarning.Append(eintrag.Value.Property);
                            strWarning.Append(": ");
                        }

                        strWarning.Append(eintrag.Value.Message);
                    }
                }
            }

            return strWarning.ToString();
        }

        /// <summary>
        /// Der Warntext
        /// </summary>
        public string Warning
        {
            get
            {
                return GetColumnWarning(string.Empty);
            }
        }

        /// <summary>
        /// Der Fehlertext
        /// </summary>
        public string Error
        {
            get
            {
                return GetColumnError(string.Empty);
            }
        }

        /// <summary>
        /// Die Liste mit den Fehlertexten
        /// </summary>
        public string RowError
        {
            get
            {
                return GetColumnError(string.Empty);
            }
        }

        /// <summary>
        /// Fehlerindizierer
        /// </summary>
        /// <param name="property">Namen der Eigenschaft, die fehlerhaft ist</param>
        /// <returns>Die Liste der Fehlertexte zu dieser Eigenschaft</returns>
        public virtual string this[string property]
        {
            get
            {
                return GetColumnError(property);
            }
        }
        #endregion IDataErrorInfo Members
        #endregion IDataErrorInfo

        #region Validate
        /// <summary>
        /// Validiert die aktuellen Eigenschaftswerte
        /// <para>Die Errorsammlung wird aktualisiert und die Anzahl der Fehler zurückgegeben</para>
        /// </summary>
        /// <returns>ErrorCount</returns>
        public virtual bool Validate()
        {
            CheckReferences();
            ValidateCalculation();

            // Always returns true; validation results are found in ErrorList, not in the return
            // value.
            return true;
        }

        /// <summary>
        /// Validiert die eigenschaftsunabhängiegen Werte die Klasse
        /// </summary>
        /// <returns>klassenspezifischer Validierungsstatus</returns>
        public virtual bool ValidateClass()
        {
            ValidateCalculation();

            return true;
        }

        /// <summary>
        /// Validiern der Berechungsvoschriften
        /// </summary>
        protected virtual void ValidateCalculation()
        {
        }
        #endregion Validate

        #region Accept & Undo
        /// <summary>
        /// Liefert den Status der letzten beiden Methodenaufrufe von Accept oder Undo zurück
        /// </summary>
        public bool IsAccepted
        {
            get { return isAccepted; }
        }

        /// <summary>
        /// Übernimmt letzte Änderungen in die Daten
        /// </summary>
        public virtual void Accept()
        {
            isAccepted = true;
            copyOld = false;
        }

        /// <summary>
        /// Verwirft letzte Änderungen in den Daten
        /// </summary>
        public virtual void Undo()
        {
            // Undo does nothing unless there is an unaccepted change, so CopyFromOld runs at most
            // once per snapshot.
            if (!isAccepted)
            {
                isAccepted = true;

                CopyFromOld();
                copyOld = false;
            }
        }
        #endregion Accept & Undo

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Event for property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// NotifyPropertyChanged should be called when setting 
        /// the edited property in data class
        /// </summary>
        /// <param name="info">Property name</param>
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }

            // InternalPropertyChanged is called even when no handler is subscribed.
            InternalPropertyChanged(info);
        }

        /// <summary>
        /// Wird beim Feuern des Ereignisses PropertyChanged aufgerufen
        /// </summary>
        /// <param name="property">Eigenschaft, die geändert wurde</param>
        protected virtual void InternalPropertyChanged(string property)
        {
        }
        #endregion INotifyPropertyChanged Members
    }
}
