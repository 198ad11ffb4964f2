using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;

namespace Evdania.Extran.Database
{
    /// <summary>
    /// A database file (.idbf): a Firebird database opened through the embedded engine
    /// (FirebirdSql.Data.FirebirdClient on the native client library). Open starts a
    /// transaction that Commit ends and renews; all commands run inside it.
    /// </summary>
    public class DB
    {
        // Firebird status codes of a file that is not a (readable) database
        private const int IscBadDbFormat = 335544323;
        private const int IscWrongOds = 335544379;
        // a file shorter than a database header: an I/O error whose detail is "File size is less than expected"
        private const int IscFileTooShort = 335544382;

        private FbConnection connection;
        private FbTransaction transaction;
        private string databaseName = string.Empty;

        /// <summary>
        /// When false, Open of a file that does not exist fails instead of creating it.
        /// </summary>
        public bool AllowNew { get; set; } = true;

        /// <summary>
        /// Set by the users of the database when its content was changed.
        /// </summary>
        public bool HasChanged { get; set; }

        /// <summary>Full path of the database file.</summary>
        public string DatabaseName
        {
            get { return databaseName; }
        }

        /// <summary>Folder of the database file.</summary>
        public string DatabaseDirectory
        {
            get { return string.IsNullOrEmpty(databaseName) ? string.Empty : Path.GetDirectoryName(databaseName); }
        }

        /// <summary>File name of the database without its folder.</summary>
        public string Basename
        {
            get { return string.IsNullOrEmpty(databaseName) ? string.Empty : Path.GetFileName(databaseName); }
        }

        public bool IsOpen
        {
            get { return connection != null && connection.State == ConnectionState.Open; }
        }

        /// <summary>
        /// Opens the database file; a missing file is created when AllowNew is set.
        /// </summary>
        public virtual void Open(string dateiname)
        {
            Close();
            string fullName = Path.GetFullPath(dateiname);
            if (!File.Exists(fullName))
            {
                if (!AllowNew)
                {
                    throw new EvdaniaDatabaseException("Database not found: " + fullName, (int)EvdaniaDatabaseExceptionCode.DB_NOTFOUND);
                }
                Create(fullName);
                return;
            }

            try
            {
                connection = new FbConnection(ConnectionString(fullName));
                connection.Open();
                transaction = connection.BeginTransaction();
                databaseName = fullName;
            }
            catch (FbException e)
            {
                Close();
                // A file that is no database is reported as such; other failures (e.g. the file
                // is in use) are read errors, which a caller may try again.
                int code = e.ErrorCode == IscBadDbFormat || e.ErrorCode == IscWrongOds || e.Errors.Any(error => error.Number == IscFileTooShort)
                    ? (int)EvdaniaDatabaseExceptionCode.DB_UNKNOWN
                    : (int)EvdaniaDatabaseExceptionCode.DB_READERROR;
                throw new EvdaniaDatabaseException(e.Message, code, e);
            }
        }

        /// <summary>
        /// Creates a new, empty database file (an existing file is replaced) and opens it.
        /// </summary>
        public virtual void Create(string dateiname)
        {
            Close();
            string fullName = Path.GetFullPath(dateiname);
            try
            {
                FbConnection.CreateDatabase(ConnectionString(fullName), 16384, true, true);
                connection = new FbConnection(ConnectionString(fullName));
                connection.Open();
                transaction = connection.BeginTransaction();
                databaseName = fullName;
            }
            catch (FbException e)
            {
                Close();
                throw new EvdaniaDatabaseException(e.Message, (int)EvdaniaDatabaseExceptionCode.DB_READERROR, e);
            }
        }

        /// <summary>
        /// Commits the open transaction and closes the file. DatabaseName keeps the last name.
        /// </summary>
        public virtual void Close()
        {
            if (transaction != null)
            {
                if (IsOpen)
                {
                    transaction.Commit();
                }
                transaction.Dispose();
                transaction = null;
            }
            if (connection != null)
            {
                connection.Close();
                connection.Dispose();
                connection = null;
            }
        }

        /// <summary>
        /// Makes the work done so far permanent and starts a new transaction.
        /// </summary>
        public void Commit()
        {
            if (transaction != null)
            {
                transaction.Commit();
                transaction.Dispose();
                transaction = connection.BeginTransaction();
            }
        }

        /// <summary>
        /// A command on this database, inside its transaction.
        /// </summary>
        public DbCommand NewCommand(string sql)
        {
            if (!IsOpen)
            {
                throw new EvdaniaDatabaseException("Database is not open: " + databaseName, (int)EvdaniaDatabaseExceptionCode.DB_READERROR);
            }
            return new FbCommand(sql, connection, transaction);
        }

        public DbDataReader ReadSelect(string sql)
        {
            return NewCommand(sql).ExecuteReader();
        }

        /// <summary>Runs a prepared query (with its parameters) of this database.</summary>
        public DbDataReader ReadSelect(DbCommand command)
        {
            return command.ExecuteReader();
        }

        /// <summary>All rows of a table (or view).</summary>
        public DbDataReader ReadTable(string tabelle)
        {
            return ReadSelect("SELECT * FROM " + Quote(tabelle));
        }

        public DataTable GetTableBySQL(string sql)
        {
            DataTable table = new DataTable();
            using (DbDataReader reader = ReadSelect(sql))
            {
                table.Load(reader);
            }
            return table;
        }

        /// <summary>All rows of a table (or view), named after it.</summary>
        public DataTable GetTable(string tabelle)
        {
            DataTable table = GetTableBySQL("SELECT * FROM " + Quote(tabelle));
            table.TableName = tabelle;
            return table;
        }

        /// <summary>The rows of a table whose column keyName holds keyValue.</summary>
        public DataTable GetTable(string tabelle, string keyName, object keyValue)
        {
            DbCommand command = NewCommand("SELECT * FROM " + Quote(tabelle) + " WHERE " + Quote(keyName) + " = @KEYVALUE");
            AddParameter(command, "@KEYVALUE", keyValue);
            DataTable table = new DataTable(tabelle);
            using (DbDataReader reader = command.ExecuteReader())
            {
                table.Load(reader);
            }
            return table;
        }

        /// <summary>
        /// The first column of the first row; DBNull.Value for a NULL, null when there is no row.
        /// A whole number that fits into an int (COUNT(*) gives BIGINT) comes back as int.
        /// </summary>
        public object ReadSingleValue(string sql)
        {
            return Narrow(NewCommand(sql).ExecuteScalar());
        }

        /// <summary>
        /// As ReadSingleValue, for SQL holding one parameter @1, which gets the value parameter.
        /// </summary>
        public object ReadSingleValueParameter(string sql, object parameter)
        {
            DbCommand command = NewCommand(sql);
            AddParameter(command, "@1", parameter);
            return Narrow(command.ExecuteScalar());
        }

        public int ExecuteDirectNonQuery(string sql)
        {
            return NewCommand(sql).ExecuteNonQuery();
        }

        /// <summary>The number of rows of a table (or view), counted.</summary>
        public int GetRowCountFromSelectCount(string tabelle)
        {
            return Convert.ToInt32(NewCommand("SELECT COUNT(*) FROM " + Quote(tabelle)).ExecuteScalar());
        }

        /// <summary>
        /// An identifier as Firebird stores an unquoted one (upper case), quoted so that names
        /// which are keywords (e.g. VALUE, TYPE) work too.
        /// </summary>
        protected static string Quote(string name)
        {
            return "\"" + name.Trim().ToUpperInvariant().Replace("\"", "\"\"") + "\"";
        }

        protected static void AddParameter(DbCommand command, string name, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        private static object Narrow(object value)
        {
            if (value is long l && l >= int.MinValue && l <= int.MaxValue)
            {
                return (int)l;
            }
            return value;
        }

        private static string ConnectionString(string fullName)
        {
            FbConnectionStringBuilder builder = new FbConnectionStringBuilder();
            builder.Database = fullName;
            builder.ServerType = FbServerType.Embedded;
            builder.UserID = "SYSDBA";
            builder.Charset = "UTF8";
            builder.Dialect = 3;
            // An embedded attachment holds the file; without pooling Close releases it.
            builder.Pooling = false;
            builder.ClientLibrary = Environment.OSVersion.Platform == PlatformID.Unix ? "libfbclient.so.2" : "fbclient.dll";
            return builder.ToString();
        }
    }
}
