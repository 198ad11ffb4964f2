/*
 * Creates, drops and empties tables in a Microsoft Access database over an OLE DB connection. Each
 * operation opens the connection through the base class, returns without doing anything if it does
 * not open, runs one SQL command and then closes the connection. Table and column names are put in
 * brackets with any closing bracket doubled, and column types are mapped from OleDbType to Access
 * type names.
 */
using System;
using System.Linq;
using FOG.Interfaces;
using System.Data.OleDb;
using System.Text;

namespace FOG.Project
{
    /// <summary>
    /// Предназначен для управления базой данных MS Acceess
    /// </summary>
    public class MSAccessDatabaseManager: DatabaseManager
    {
        #region Constructors
        /// <summary>
        /// Builds a connection for the Jet 4.0 OLE DB provider, with the given file path in double
        /// quotes as the data source.
        /// </summary>
        public MSAccessDatabaseManager(string mdbPath)
            : this(new OleDbConnection(String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"{0}\"", mdbPath)))
        {
        }

        public MSAccessDatabaseManager(OleDbConnection connection)
            : base(connection)
        {
        }
        #endregion

        /// <summary>
        /// Создать таблицу
        /// </summary>
        public override void CreateTable(DatabaseTable table)
        {
            // When Open returns false, no table is created and no error is raised.
            if (!Open())
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            // Example: table Pipes with column Id (Integer, size 4, key, nulls not allowed) and
            // column Name (VarWChar, size 50) gives the lines CREATE TABLE [Pipes], (, [Id]
            // Integer(4) NOT NULL PRIMARY KEY, ,[Name] VarWChar(50) and ).
            sb.AppendLine(String.Format("CREATE TABLE [{0}]", QuoteName(table.TableName)));
            sb.AppendLine("(");
            foreach (DatabaseColumn col in table.Columns)
            {
                // Each column after the first is separated from the one before by a comma.
                if (table.Columns.IndexOf(col) > 0)
                {
                    sb.Append(",");
                }
                // Every column gets a size in parentheses whatever its type, followed by the flags
                // in the fixed order UNIQUE, NOT NULL, PRIMARY KEY, AUTOINCREMENT.
                sb.AppendFormat("[{0}] {1}({2})", QuoteName(col.ColumnName), GetMSAccessType(col.DataType), col.ColumnSize);
                if (col.IsUnique)
                {
                    sb.Append(" UNIQUE");
                }

                if (!col.AllowDBNull)
                {
                    sb.Append(" NOT NULL");
                }

                if (col.IsKey)
                {
                    sb.Append(" PRIMARY KEY");
                }

                if (col.IsAutoIncrement)
                {
                    sb.Append(" AUTOINCREMENT");
                }

                sb.AppendLine();
            }
            sb.AppendLine(")");

            OleDbCommand cmdAddTable = new OleDbCommand(sb.ToString(), (OleDbConnection)m_connection);
            cmdAddTable.ExecuteNonQuery();
            Close();
        }

        /// <summary>
        /// Удалить таблицу
        /// </summary>
        public override void DropTable(DatabaseTable table)
        {
            if (!Open())
            {
                return;
            }

            OleDbCommand cmdDropTable = new OleDbCommand(String.Format("DROP TABLE [{0}]", QuoteName(table.TableName)), (OleDbConnection)m_connection);
            cmdDropTable.ExecuteNonQuery();
            Close();
        }

        /// <summary>
        /// Очистить таблицу
        /// </summary>
        public override void ClearTable(string tableName)
        {
            if (!Open())
            {
                return;
            }

            // Deletes all rows but keeps the table definition, unlike DropTable.
            OleDbCommand cmdDropTable = new OleDbCommand(String.Format("DELETE FROM [{0}]", QuoteName(tableName)), (OleDbConnection)m_connection);
            cmdDropTable.ExecuteNonQuery();
            Close();
        }

        private static string QuoteName(string name)
        {
            // Doubling each closing bracket lets a name sit inside [...] delimiters; for example
            // a]b becomes a]]b and is written as [a]]b]. A null name stays null.
            return name == null ? null : name.Replace("]", "]]");
        }

        /// <summary>
        /// Maps an OleDbType to the type name used in CREATE TABLE: Date becomes DateTime, Numeric
        /// becomes Decimal, Binary becomes VarBinary, and any type not listed falls back to
        /// VarWChar.
        /// </summary>
        private string GetMSAccessType(OleDbType type)
        {
            switch (type)
            {
                case OleDbType.VarWChar:
                    return "VarWChar";

                case OleDbType.LongVarWChar:
                    return "LongVarWChar";

                case OleDbType.UnsignedTinyInt:
                    return "UnsignedTinyInt";

                case OleDbType.Boolean:
                    return "Boolean";

                case OleDbType.Date:
                    return "DateTime";

                case OleDbType.Numeric:
                    return "Decimal";

                case OleDbType.Double:
                    return "Double";

                case OleDbType.Guid:
                    return "GUID";

                case OleDbType.Integer:
                    return "Integer";

                case OleDbType.LongVarBinary:
                    return "LongVarBinary";

                case OleDbType.Single:
                    return "Single";

                case OleDbType.SmallInt:
                    return "SmallInt";

                case OleDbType.Binary:
                    return "VarBinary";

                default:
                    return "VarWChar";
            }
        }
    }
}
