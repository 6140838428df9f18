// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which can't be had here. It hands the
// work on to SQLite through Mono.Data.Sqlite, with only the members the project calls. The .sdf
// files are SQLite files: they have no password, so the PWD in a connection string is not used.
// The SQL the project sends is turned into SQLite's dialect (IDENTITY columns, ALTER TABLE ... ADD
// CONSTRAINT ... PRIMARY KEY, @@IDENTITY, bit compared with 'True'/'False', nvarchar(n) lengths),
// and values come back typed as SQL Server Compact types them.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeException : DbException
    {
        public SqlCeException(string Message, Exception Inner) : base(Message, Inner) { }
    }

    internal static class SqlCeDialect
    {
        static readonly Regex Identity = new Regex(@"(\[?\w+\]?)\s+int\s+(NOT\s+NULL\s+)?IDENTITY\s*\(\s*1\s*,\s*1\s*\)(\s+NOT\s+NULL)?", RegexOptions.IgnoreCase);
        static readonly Regex AddPrimaryKey = new Regex(@"^\s*ALTER\s+TABLE\s+(\S+)\s+ADD\s+CONSTRAINT\s+(\S+)\s+PRIMARY\s+KEY\s*(\(.*\))\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex BitLiteral = new Regex(@"'(true|false)'", RegexOptions.IgnoreCase);
        static readonly Regex SizedText = new Regex(@"(\[\w+\])\s+nvarchar\s*\(\s*(\d+)\s*\)", RegexOptions.IgnoreCase);

        /// <summary>
        /// Rewrites one SQL Server Compact statement into SQLite's dialect.
        /// </summary>
        public static string ToSqlite(string Sql)
        {
            // An IDENTITY (1,1) int column numbers the rows: in SQLite that is the rowid alias.
            Sql = Identity.Replace(Sql, "$1 INTEGER PRIMARY KEY AUTOINCREMENT");
            // SQLite can't add a key to a table; a unique index keeps the same rule.
            Sql = AddPrimaryKey.Replace(Sql, "CREATE UNIQUE INDEX $2 ON $1 $3");
            Sql = Sql.Replace("@@IDENTITY", "last_insert_rowid()");
            // SQL Server Compact refuses text longer than its nvarchar column; SQLite needs a check.
            Sql = SizedText.Replace(Sql, "$0 CHECK (length($1) <= $2)");
            // A bit column holds 1 or 0; SQL Server Compact also takes 'True' and 'False'.
            return BitLiteral.Replace(Sql, m => m.Groups[1].Value.ToLowerInvariant() == "true" ? "1" : "0");
        }

        /// <summary>
        /// A parameter value as SQLite stores it: GUIDs as their text, bits as 1 or 0.
        /// </summary>
        public static object ToSqliteValue(object Value)
        {
            if (Value == null)
                return DBNull.Value;
            if (Value is Guid)
                return ((Guid)Value).ToString();
            if (Value is bool)
                return ((bool)Value) ? 1 : 0;
            if (Value is decimal)
                return ((decimal)Value).ToString(CultureInfo.InvariantCulture);
            if (Value is DateTime)
                return ((DateTime)Value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            return Value;
        }

        /// <summary>
        /// A value read back, typed as SQL Server Compact types it: whole numbers (identity,
        /// COUNT, MIN and MAX of int) as Int32.
        /// </summary>
        public static object FromSqliteValue(object Value)
        {
            if (Value is long && (long)Value >= int.MinValue && (long)Value <= int.MaxValue)
                return (int)(long)Value;
            return Value;
        }

        public static SqlCeException Wrap(Exception e)
        {
            return (e as SqlCeException) ?? new SqlCeException(e.Message, e);
        }
    }

    public class SqlCeConnection : IDisposable
    {
        internal SqliteConnection fConnection;
        internal string fFileName;

        public SqlCeConnection(string ConnectionString)
        {
            fFileName = GetDataSource(ConnectionString);
            fConnection = new SqliteConnection("Data Source=" + fFileName + ";Version=3;BinaryGUID=False;FailIfMissing=True");
        }

        /// <summary>
        /// The file named by "Data Source=", with the device's backslashes turned into this
        /// machine's separators, since SQLite opens the file itself.
        /// </summary>
        internal static string GetDataSource(string ConnectionString)
        {
            foreach (string Part in ConnectionString.Split(';'))
            {
                int Eq = Part.IndexOf('=');
                if (Eq > 0 && Part.Substring(0, Eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    return Part.Substring(Eq + 1).Trim().Replace('\\', Path.DirectorySeparatorChar);
            }
            throw new SqlCeException("The connection string names no Data Source", null);
        }

        public ConnectionState State
        {
            get { return fConnection.State; }
        }

        public void Open()
        {
            try
            {
                if (!File.Exists(fFileName))
                    throw new SqlCeException("The database file cannot be found. Check the path to the database. [ Data Source = " + fFileName + " ]", null);
                fConnection.Open();
            }
            catch (Exception e)
            {
                throw SqlCeDialect.Wrap(e);
            }
        }

        public void Close()
        {
            fConnection.Close();
        }

        public SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand("", this);
        }

        public SqlCeTransaction BeginTransaction()
        {
            try
            {
                return new SqlCeTransaction(fConnection.BeginTransaction());
            }
            catch (Exception e)
            {
                throw SqlCeDialect.Wrap(e);
            }
        }

        public void Dispose()
        {
            fConnection.Dispose();
        }
    }

    public class SqlCeTransaction : IDisposable
    {
        private SqliteTransaction fTransaction;

        internal SqlCeTransaction(SqliteTransaction Transaction)
        {
            fTransaction = Transaction;
        }

        public void Commit()
        {
            try
            {
                fTransaction.Commit();
            }
            catch (Exception e)
            {
                throw SqlCeDialect.Wrap(e);
            }
        }

        public void Rollback()
        {
            try
            {
                fTransaction.Rollback();
            }
            catch (Exception e)
            {
                throw SqlCeDialect.Wrap(e);
            }
        }

        public void Dispose()
        {
            fTransaction.Dispose();
        }
    }

    public class SqlCeParameter
    {
        public string ParameterName;
        public SqlDbType SqlDbType;
        public int Size;
        public object Value;
    }

    public class SqlCeParameterCollection : List<SqlCeParameter>
    {
        private static string BareName(string Name)
        {
            return Name.TrimStart('@');
        }

        public SqlCeParameter Add(string ParameterName, SqlDbType DbType)
        {
            return Add(ParameterName, DbType, 0);
        }

        public SqlCeParameter Add(string ParameterName, SqlDbType DbType, int Size)
        {
            SqlCeParameter Parameter = new SqlCeParameter();
            Parameter.ParameterName = ParameterName;
            Parameter.SqlDbType = DbType;
            Parameter.Size = Size;
            Add(Parameter);
            return Parameter;
        }

        public SqlCeParameter AddWithValue(string ParameterName, object Value)
        {
            SqlCeParameter Parameter = Add(ParameterName, SqlDbType.NVarChar);
            Parameter.Value = Value;
            return Parameter;
        }

        /// <summary>
        /// Finds a parameter by its name, with or without the leading @.
        /// </summary>
        public SqlCeParameter this[string ParameterName]
        {
            get
            {
                SqlCeParameter Found = Find(p => BareName(p.ParameterName) == BareName(ParameterName));
                if (Found == null)
                    throw new IndexOutOfRangeException("No parameter named " + ParameterName);
                return Found;
            }
        }
    }

    public class SqlCeCommand : IDisposable
    {
        public string CommandText;
        public SqlCeConnection Connection;
        public SqlCeTransaction Transaction;
        public SqlCeParameterCollection Parameters = new SqlCeParameterCollection();

        public SqlCeCommand() : this("", null) { }

        public SqlCeCommand(string CommandText, SqlCeConnection Connection)
        {
            this.CommandText = CommandText;
            this.Connection = Connection;
        }

        public void Prepare() { }

        private SqliteCommand MakeCommand()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new SqlCeException("The connection is not open", null);
            SqliteCommand Command = Connection.fConnection.CreateCommand();
            Command.CommandText = SqlCeDialect.ToSqlite(CommandText);
            foreach (SqlCeParameter Parameter in Parameters)
            {
                // A sized text parameter sends only its first Size characters.
                object Value = (Parameter.Value is string && Parameter.Size > 0 && ((string)Parameter.Value).Length > Parameter.Size) ? ((string)Parameter.Value).Substring(0, Parameter.Size) : Parameter.Value;
                Command.Parameters.Add(new SqliteParameter("@" + Parameter.ParameterName.TrimStart('@'), SqlCeDialect.ToSqliteValue(Value)));
            }
            return Command;
        }

        public int ExecuteNonQuery()
        {
            try
            {
                using (SqliteCommand Command = MakeCommand())
                    return Command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw SqlCeDialect.Wrap(e);
            }
        }

        public object ExecuteScalar()
        {
            try
            {
                using (SqliteCommand Command = MakeCommand())
                    return SqlCeDialect.FromSqliteValue(Command.ExecuteScalar());
            }
            catch (Exception e)
            {
                throw SqlCeDialect.Wrap(e);
            }
        }

        /// <summary>
        /// Adds the rows the command selects to the named table of the DataSet, making the table
        /// and any missing column.
        /// </summary>
        internal int Fill(DataSet DataSet, string TableName)
        {
            try
            {
                using (SqliteCommand Command = MakeCommand())
                using (SqliteDataReader Reader = Command.ExecuteReader())
                {
                    List<object[]> Rows = new List<object[]>();
                    while (Reader.Read())
                    {
                        object[] Values = new object[Reader.FieldCount];
                        for (int i = 0; i < Reader.FieldCount; i++)
                            Values[i] = Reader.IsDBNull(i) ? DBNull.Value : SqlCeDialect.FromSqliteValue(Reader.GetValue(i));
                        Rows.Add(Values);
                    }

                    DataTable Table = DataSet.Tables.Contains(TableName) ? DataSet.Tables[TableName] : DataSet.Tables.Add(TableName);
                    string[] Names = new string[Reader.FieldCount];
                    for (int i = 0; i < Reader.FieldCount; i++)
                    {
                        Names[i] = Reader.GetName(i);
                        if (Table.Columns.Contains(Names[i]))
                            continue;
                        Type ColumnType = null;
                        foreach (object[] Values in Rows)
                        {
                            if (!(Values[i] is DBNull))
                            {
                                ColumnType = Values[i].GetType();
                                break;
                            }
                        }
                        Table.Columns.Add(Names[i], ColumnType ?? FromSqliteValue(Reader.GetFieldType(i)));
                    }

                    foreach (object[] Values in Rows)
                    {
                        DataRow Row = Table.NewRow();
                        for (int i = 0; i < Values.Length; i++)
                        {
                            Type ColumnType = Table.Columns[Names[i]].DataType;
                            Row[Names[i]] = (Values[i] is DBNull || ColumnType.IsInstanceOfType(Values[i])) ? Values[i] : Convert.ChangeType(Values[i], ColumnType, CultureInfo.InvariantCulture);
                        }
                        Table.Rows.Add(Row);
                    }
                    return Rows.Count;
                }
            }
            catch (Exception e)
            {
                throw SqlCeDialect.Wrap(e);
            }
        }

        private static Type FromSqliteValue(Type FieldType)
        {
            return FieldType == typeof(long) ? typeof(int) : FieldType;
        }

        public void Dispose() { }
    }

    public class SqlCeDataAdapter : IDisposable
    {
        public SqlCeCommand SelectCommand;

        public int Fill(DataSet DataSet, string SrcTable)
        {
            return SelectCommand.Fill(DataSet, SrcTable);
        }

        public void Dispose() { }
    }

    public class SqlCeEngine : IDisposable
    {
        private string fConnectionString;

        public SqlCeEngine(string ConnectionString)
        {
            fConnectionString = ConnectionString;
        }

        /// <summary>
        /// Makes a new empty database file; fails when the file is there already.
        /// </summary>
        public void CreateDatabase()
        {
            string FileName = SqlCeConnection.GetDataSource(fConnectionString);
            if (File.Exists(FileName))
                throw new SqlCeException("The database file already exists. [ Data Source = " + FileName + " ]", null);
            try
            {
                using (SqliteConnection Connection = new SqliteConnection("Data Source=" + FileName + ";Version=3"))
                {
                    Connection.Open();
                    Connection.Close();
                }
            }
            catch (Exception e)
            {
                throw SqlCeDialect.Wrap(e);
            }
        }

        public void Dispose() { }
    }
}
