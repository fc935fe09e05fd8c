// Stand-in for DAO, the Access database engine (a COM library, not on Linux; not the real one):
// only the members that LanneNix's Funzioni calls, handing on to SQLite through Microsoft.Data.Sqlite.
// A recordset is the rows of a "select * from <table> ..." query, read when it is opened; AddNew or
// Edit followed by Update writes one row back by its rowid, Delete removes the current row. Access's
// "PARAMETERS name type, ...;" head becomes SQLite named parameters.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace DAO
{
    public class DBEngine
    {
        /// <summary>Opens an existing database file; a missing file is an error, as in Access.</summary>
        public Database OpenDatabase(string Name)
        {
            var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = Name, Mode = SqliteOpenMode.ReadWrite }.ToString());
            connection.Open();
            return new Database(connection);
        }
    }

    public class Database
    {
        private readonly SqliteConnection _connection;

        internal Database(SqliteConnection connection) => _connection = connection;

        /// <summary>
        /// In this stub, Name must be a "select * from &lt;table&gt; ..." statement, or the
        /// Recordset constructor throws NotSupportedException. Real DAO also opens a bare table or
        /// query name and other select statements.
        /// </summary>
        public Recordset OpenRecordset(string Name) => new Recordset(_connection, Name, new Parameter[0]);

        /// <summary>
        /// This stub ignores Name. Real DAO saves a QueryDef created with a non-empty name into the
        /// database's QueryDefs, while this one lives only in the returned object.
        /// </summary>
        public QueryDef CreateQueryDef(string Name, string SQLText) => new QueryDef(_connection, SQLText);

        public void Close() => _connection.Dispose();
    }

    public class QueryDef
    {
        private static readonly Regex Declaration = new Regex(@"^\s*PARAMETERS\s+(?<list>[^;]*);", RegexOptions.IgnoreCase);
        private readonly SqliteConnection _connection;
        private readonly string _sql;

        internal QueryDef(SqliteConnection connection, string sql)
        {
            _connection = connection;
            Match declaration = Declaration.Match(sql);
            if (declaration.Success)
            {
                sql = sql.Substring(declaration.Length);
                foreach (string item in declaration.Groups["list"].Value.Split(','))
                {
                    string name = item.Trim().Split(' ')[0];
                    Parameters.Add(name);
                    sql = Regex.Replace(sql, @"\b" + Regex.Escape(name) + @"\b", "@" + name);
                }
            }
            _sql = sql;
        }

        public Parameters Parameters { get; } = new Parameters();

        public Recordset OpenRecordset() => new Recordset(_connection, _sql, Parameters.All);
    }

    public class Parameters
    {
        private readonly List<Parameter> _items = new List<Parameter>();

        internal IEnumerable<Parameter> All => _items;

        internal void Add(string name) => _items.Add(new Parameter(name));

        public Parameter this[string Item] =>
            _items.FirstOrDefault(p => string.Equals(p.Name, Item, StringComparison.OrdinalIgnoreCase))
            ?? throw new ArgumentException("Item not found in this collection: " + Item);
    }

    public class Parameter
    {
        internal Parameter(string name) => Name = name;

        public string Name { get; }

        public object Value { get; set; }
    }

    public class Recordset
    {
        private static readonly Regex TableQuery = new Regex(@"^\s*select\s+\*\s+from\s+\[?(?<table>\w+)\]?(?<rest>.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private readonly SqliteConnection _connection;
        private readonly string _table;
        private readonly List<string> _names = new List<string>();
        // Each row holds its rowid first, then its fields; a deleted row becomes null.
        private readonly List<object[]> _rows = new List<object[]>();
        private int _position;
        private Dictionary<string, object> _changes;
        private bool _adding;

        internal Recordset(SqliteConnection connection, string sql, IEnumerable<Parameter> parameters)
        {
            _connection = connection;
            Match query = TableQuery.Match(sql);
            if (!query.Success) throw new NotSupportedException("Only \"select * from <table> ...\" recordsets are supported: " + sql);
            _table = query.Groups["table"].Value;
            using (SqliteCommand command = Command("select rowid, * from [" + _table + "]" + query.Groups["rest"].Value))
            {
                foreach (Parameter parameter in parameters)
                    command.Parameters.AddWithValue("@" + parameter.Name, parameter.Value ?? DBNull.Value);
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    for (int i = 1; i < reader.FieldCount; i++) _names.Add(reader.GetName(i));
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        _rows.Add(row);
                    }
                }
            }
            Fields = new Fields(this);
        }

        public Fields Fields { get; }

        /// <summary>
        /// Counts every loaded row that is not deleted, since the constructor reads the whole
        /// result at once. Real DAO gives only the rows accessed so far for a dynaset or snapshot,
        /// until MoveLast is called.
        /// </summary>
        public int RecordCount => _rows.Count(r => r != null);

        public bool EOF => _position >= _rows.Count;

        public void MoveFirst() => _position = 0;

        public void MoveNext() => _position++;

        public void AddNew()
        {
            _changes = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            _adding = true;
        }

        public void Edit()
        {
            Current();
            _changes = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            _adding = false;
        }

        public void Update()
        {
            if (_changes == null) throw new InvalidOperationException("Update without AddNew or Edit.");
            string[] names = _changes.Keys.ToArray();
            string sql = _adding
                ? "insert into [" + _table + "] (" + string.Join(", ", names.Select(n => "[" + n + "]")) + ") values (" + string.Join(", ", names.Select((n, i) => "@p" + i)) + "); select last_insert_rowid()"
                : "update [" + _table + "] set " + string.Join(", ", names.Select((n, i) => "[" + n + "] = @p" + i)) + " where rowid = @rowid; select @rowid";
            object[] row = _adding ? new object[_names.Count + 1] : Current();
            using (SqliteCommand command = Command(sql))
            {
                for (int i = 0; i < names.Length; i++) command.Parameters.AddWithValue("@p" + i, _changes[names[i]] ?? DBNull.Value);
                if (!_adding) command.Parameters.AddWithValue("@rowid", row[0]);
                row[0] = command.ExecuteScalar();
            }
            foreach (string name in names) row[Ordinal(name)] = _changes[name];
            if (_adding) _rows.Add(row);
            _changes = null;
        }

        public void Delete()
        {
            using (SqliteCommand command = Command("delete from [" + _table + "] where rowid = @rowid"))
            {
                command.Parameters.AddWithValue("@rowid", Current()[0]);
                command.ExecuteNonQuery();
            }
            _rows[_position] = null;
        }

        internal object GetValue(string name)
        {
            int ordinal = Ordinal(name);
            if (_changes != null && _changes.TryGetValue(name, out object changed)) return changed;
            return _adding && _changes != null ? DBNull.Value : Current()[ordinal];
        }

        internal void SetValue(string name, object value)
        {
            Ordinal(name);
            if (_changes == null) throw new InvalidOperationException("Field set without AddNew or Edit.");
            _changes[name] = value;
        }

        private int Ordinal(string name)
        {
            int index = _names.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (index < 0) throw new ArgumentException("Item not found in this collection: " + name);
            return index + 1;
        }

        private object[] Current()
        {
            if (EOF || _rows[_position] == null) throw new InvalidOperationException("No current record.");
            return _rows[_position];
        }

        private SqliteCommand Command(string sql)
        {
            SqliteCommand command = _connection.CreateCommand();
            command.CommandText = sql;
            return command;
        }
    }

    public class Fields
    {
        private readonly Recordset _recordset;

        internal Fields(Recordset recordset) => _recordset = recordset;

        public Field this[string Item] => new Field(_recordset, Item);
    }

    public class Field
    {
        private readonly Recordset _recordset;
        private readonly string _name;

        internal Field(Recordset recordset, string name)
        {
            _recordset = recordset;
            _name = name;
        }

        public object Value
        {
            get => _recordset.GetValue(_name);
            set => _recordset.SetValue(_name, value);
        }
    }
}
