using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common.Utilities;
using FOG.Interfaces;

namespace FOG.Project
{
    #region Header
    /// <summary>
    ///     The <c>Database</c> class serialization root
    /// </summary>
    [Serializable]
    [XmlRoot("MSAccessDatabase")]
    public class Database
    {
        #region Constructeurs

        /// <summary>
        /// Constructeur
        /// </summary>
        public Database()
        {
            Initialize();
        }
        #endregion

        #region Methodes


        /// <summary>
        ///     Initializes an instance of this <c>Database</c> subclass.
        /// </summary>
        /// <remarks>
        ///     This initializer creates a new table collection
        ///     instance if <c>Tables</c> equals null and initializes
        ///     each table.
        /// </remarks>
        public void Initialize()
        {
            // The XML serializer calls the constructor before filling Tables, so this runs on an
            // empty list. Calling it again after deserialization initializes every table that was
            // loaded.
            if (Tables == null)
            {
                Tables = new DatabaseTables();
            }
            foreach (DatabaseTable table in Tables)
            {
                table.Initialize();
            }
        }

        #endregion

        #region Donnees membres

        /// <summary>
        ///     Gets or sets the serialized collection of <c>DatabaseTable</c>
        ///     instances.
        /// </summary>
        [XmlArrayItem("Table")]
        public DatabaseTables Tables { get; set; }

        #endregion
    }
    #endregion

    /// <summary>
    /// Classe Column
    /// </summary>
    [Serializable]
    [XmlRoot("Column")]
    public class DatabaseColumn
    {
        /// <summary>
        ///     Gets or sets the ADODB database column name.
        /// </summary>
        [XmlAttribute("ColumnName")]
        public string ColumnName { get; set; }

        /// <summary>
        ///     Gets or sets the ADODB database ordinal Column value.
        /// </summary>
        [XmlAttribute("ColumnOrdinal")]
        public int ColumnOrdinal { get; set; }

        /// <summary>
        ///     Gets or sets the ADODB database Column size value.
        /// </summary>
        [XmlAttribute("ColumnSize")]
        public int ColumnSize { get; set; }

        /// <summary>
        ///     Gets or sets the ADODB database numeric precision value.
        /// </summary>
        [XmlAttribute("NumericPrecision")]
        public short NumericPrecision { get; set; }

        /// <summary>
        ///     Gets or sets the ADODB database numeric scale value.
        /// </summary>
        [XmlAttribute("NumericScale")]
        public short NumericScale { get; set; }

        /// <summary>
        ///     Gets or sets the standard (OleDb) database type.
        /// </summary>
        /// <seealso cref="System.Data.OleDb.OleDbType" />
        [XmlAttribute("DataType")]
        public System.Data.OleDb.OleDbType DataType { get; set; }

        /// <summary>
        ///     Gets or sets the Microsoft provider database type.
        /// </summary>
        [XmlAttribute("ProviderType")]
        public int ProviderType { get; set; }

        /// <summary>
        ///     Gets or sets the ADODB value indicating whether a database
        ///     column value is stored as BLOB.
        /// </summary>
        [XmlAttribute("IsLong")]
        public bool IsLong { get; set; }

        /// <summary>
        ///     Gets or sets the ADODB value indicating whether a database
        ///     column value allows null values.
        /// </summary>
        [XmlAttribute("AllowDBNull")]
        public bool AllowDBNull { get; set; }

        /// <summary>
        ///     Gets or sets the ADODB value indicating whether a database
        ///     column value is read-only.
        /// </summary>
        [XmlAttribute("IsReadOnly")]
        public bool IsReadOnly { get; set; }

        /// <summary>
        ///     Gets or sets the ADODB value indicating whether a database
        ///     column holds a row version.
        /// </summary>
        [XmlAttribute("IsRowVersion")]
        public bool IsRowVersion { get; set; }

        /// <summary>
        ///     Gets or sets the ADODB value indicating whether a database
        ///     column values must be unique.  This applies to columns that
        ///     include an index.
        /// </summary>
        [XmlAttribute("IsUnique")]
        public bool IsUnique { get; set; }

        /// <summary>
        ///     Gets or sets the ADODB value indicating whether a database
        ///     column is the primary key for an associated table row.
        /// </summary>
        [XmlAttribute("IsKey")]
        public bool IsKey { get; set; }

        /// <summary>
        ///     Gets or sets the ADODB value indicating whether a database
        ///     column is incremental.  Applies to numeric columns.
        /// </summary>
        [XmlAttribute("IsAutoIncrement")]
        public bool IsAutoIncrement { get; set; }

        /// <summary>
        ///     Initializes an instance of this <c>DatabaseColumn</c> subclass.
        /// </summary>
        /// <param name="columnRow">The <c>DataRow</c> instance containing
        /// initial values for this instance's members.</param>
        public void Init(System.Data.DataRow columnRow)
        {
            // A wrong type or a missing column stops the copy silently, leaving later fields at
            // their defaults. Fields after the failure are not set, and DataType is never read
            // from the row.
            try
            {
                ColumnName = (string) columnRow["ColumnName"];
                ColumnOrdinal = (int) columnRow["ColumnOrdinal"];
                ColumnSize = (int) columnRow["ColumnSize"];
                // A DBNull value is read as zero, and any other numeric type is converted to short.
                NumericPrecision = Convert.IsDBNull(columnRow["NumericPrecision"]) ? (short) 0 : Convert.ToInt16(columnRow["NumericPrecision"]);
                NumericScale = Convert.IsDBNull(columnRow["NumericScale"]) ? (short) 0 : Convert.ToInt16(columnRow["NumericScale"]);
                ProviderType = (int) columnRow["ProviderType"];
                IsLong = (bool) columnRow["IsLong"];
                AllowDBNull = (bool) columnRow["AllowDBNull"];
                IsReadOnly = (bool) columnRow["IsReadOnly"];
                IsRowVersion = (bool) columnRow["IsRowVersion"];
                IsUnique = (bool) columnRow["IsUnique"];
                IsKey = (bool) columnRow["IsKey"];
                IsAutoIncrement = (bool) columnRow["IsAutoIncrement"];
            }
            catch
            {

            }
        }
    }

    /// <summary>
    ///     The <c>DatabaseColumns</c> class represents the serialization
    ///     wrapper for a collection of <c>DatabaseColumn</c> instances.
    /// </summary>
    [XmlRoot("Columns")]
    public class DatabaseColumns : List<DatabaseColumn>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DatabaseColumns"/> class.
        /// </summary>
        public DatabaseColumns()
        {
        }
        #endregion
    }

    /// <summary>
    ///     The <c>DatabaseManager</c> class provides generic methods
    ///     for working with database tables, primarily considering
    ///     set-up operations such as creating and dropping tables.
    /// </summary>
    public abstract class DatabaseManager
    {
        #region Members

        /// <summary>
        ///     The current database connection.
        /// </summary>
        protected System.Data.Common.DbConnection m_connection;

        #endregion

        #region Constructeurs

        /// <summary>
        ///     Initializes an instance of this <c>DatabaseManager</c>
        ///     subclass.
        /// </summary>
        public DatabaseManager()
        {
        }

        /// <summary>
        ///     Initializes an instance of this <c>DatabaseManager</c>
        ///     subclass.
        /// </summary>
        /// <param name="connection">The <c>DbConnection</c> instance
        /// used to address and select the database to be managed.</param>
        public DatabaseManager(System.Data.Common.DbConnection connection)
            : this()
        {
            m_connection = connection;
        }

        #endregion

        #region Methodes

        /// <summary>
        ///     Opens the connection to the database.
        /// </summary>
        /// <returns>True if the connection is successfully open; false,
        /// if any exceptions are raised, or if the connection is not
        /// initialized.</returns>
        protected bool Open()
        {
            // Returns false instead of throwing when there is no connection or when opening fails.
            // A connection that is already open counts as success.
            if (m_connection != null)
            {
                try
                {
                    if (m_connection.State == System.Data.ConnectionState.Closed)
                    {
                        m_connection.Open();
                    }
                    return true;
                }
                catch
                {
                }
            }
            return false;
        }

        /// <summary>
        ///     Closes access to the database.
        /// </summary>
        /// <returns>True if the connection is successfully closed; false,
        /// if any exceptions are raised, or if the connection is not
        /// initialized.</returns>
        protected bool Close()
        {
            // Counterpart of Open: no connection or an error gives false, and an already closed
            // connection gives true.
            if (m_connection != null)
            {
                try
                {
                    if (m_connection.State != System.Data.ConnectionState.Closed)
                    {
                        m_connection.Close();
                    }
                    return true;
                }
                catch
                {

                }
            }
            return false;
        }

        /// <summary>
        /// The <c>CreateTable</c> method creates a new table and table
        /// columns to match the specified table definition.
        /// </summary>
        /// <remarks>
        ///     This method requires that the current database connection has
        ///     been established, and opened before any tables are created.
        /// </remarks>
        /// <param name="table">The <c>DatabaseTable</c> instance containing
        ///     the requested table defintion.</param>
        public abstract void CreateTable(DatabaseTable table);

        /// <summary>
        ///     The <c>DropTable</c> table drops the specified table from
        /// the current database.
        /// </summary>
        /// <remarks>
        ///     This method requires that the current database connection has
        ///     been established, and opened before any tables are dropped.
        /// </remarks>
        /// <param name="table">The <c>DatabaseTable</c> instance whose
        /// table name is used to remove a table from the database.</param>
        public abstract void DropTable(DatabaseTable table);

        /// <summary>
        ///     The <c>ClearTable</c> method clears the specified table from
        ///     the database without editing or removing the table.
        /// </summary>
        /// <remarks>
        ///     This method requires that the current database connection has
        ///     been established, and opened before any tables are cleared.
        /// </remarks>
        /// <param name="tableName">The name of a specified database table.</param>
        public abstract void ClearTable(string tableName);

        #endregion

        #region Methodes

        /// <summary>
        ///     Gets or sets the database connection to be used by this
        ///     class instance.
        /// </summary>
        /// <seealso cref="System.Data.Common.DbConnection" />
        public System.Data.Common.DbConnection Connection
        {
            get
            {
                return m_connection;
            }
            set
            {
                m_connection = value;
            }
        }

        #endregion

    }

    /// <summary>
    ///     The <c>DatabaseTable</c> provides serialization support for
    ///     linking database tables and their respective table columns.
    /// </summary>
    [Serializable]
    [XmlRoot("Table")]
    public class DatabaseTable
    {
        #region Constructeurs

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DatabaseTable"/> class.
        /// </summary>
        public DatabaseTable()
        {
            // Ensures Columns is never null after construction, even when no columns are
            // deserialized.
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DatabaseTable"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        public DatabaseTable(string name, string description)
            :
            this()
        {
            // Set after this(), so name and description overwrite whatever the default constructor
            // did.
            TableName = name;
            TableDescription = description;
        }
        #endregion

        #region Methodes

        /// <summary>
        ///     Initializes an instance of this <c>DatabaseTable</c>
        ///     subclass.
        /// </summary>
        /// <remarks>
        ///     This initializer just creates a database column collection
        ///     instance if <c>Columns</c> is null.
        /// </remarks>
        public void Initialize()
        {
            // An existing Columns list is kept, so running this again is harmless.
            if (Columns == null)
            {
                Columns = new DatabaseColumns();
            }
        }

        #endregion

        #region Donnees membres

        /// <summary>
        ///     Gets or sets the serialized collection of <c>DatabaseColumn</c>
        ///     instances.
        /// </summary>
        [XmlArrayItem("Column")]
        public DatabaseColumns Columns { get; set; }

        /// <summary>
        ///     Gets or sets the serialized database table name.
        /// </summary>
        [XmlAttribute("TableName")]
        public string TableName { get; set; }

        /// <summary>
        ///     Gets or sets any serialized remarks for this database table.
        /// </summary>
        [XmlElement("TableDescription")]
        public string TableDescription { get; set; }

        #endregion

    }

    /// <summary>
    ///     The <c>DatabaseTables</c> class serializes list of
    ///     <c>DatabaseTable</c> instances, or database tables.
    /// </summary>
    [XmlRoot("Tables")]
    public class DatabaseTables : List<DatabaseTable>
    {
        #region Constructeurs

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DatabaseTables"/> class.
        /// </summary>
        public DatabaseTables()
        {
        }
        #endregion
    }

}
