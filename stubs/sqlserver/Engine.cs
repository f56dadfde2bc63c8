// SQL Server stand-in: runs T-SQL statements of one connection against SQLite (one file per database,
// the others ATTACHed), keeping session state: current database, variables, @@ROWCOUNT, SCOPE_IDENTITY,
// transactions, #temp tables. Results and errors are written as TDS tokens.
using System.Collections.Concurrent;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

sealed class ColInfo { public string Name; public SqlType Type; public bool NotNull; public string Default; public bool Pk; }

sealed class TableInfo
{
    public string Schema, Name; public bool IsView;
    public List<ColInfo> Cols = new();
    public ColInfo Ident => Cols.FirstOrDefault(c => c.Type?.Identity == true);
    public ColInfo Col(string n) => Cols.FirstOrDefault(c => c.Name.Equals(n, StringComparison.OrdinalIgnoreCase));
    public string Sql(bool viewBody = false) => Schema == "temp" ? "temp." + Tr.Q(Name) : viewBody ? Tr.Q(Name) : Tr.Q(Schema) + "." + Tr.Q(Name);
}

sealed class Var { public SqlType Type; public object Value; }

sealed class BreakSignal : Exception { public bool Continue; }
sealed class ReturnSignal : Exception { }

partial class Session
{
    public string CurDb, LoginDb, MainDb, User = "sa", App = "";
    public int Spid, TranCount, LastError;
    public long RowCount;
    public long? Identity;
    public bool NoCount, FmtOnly, InRpc;
    public Dictionary<string, Var> Vars = new();
    public SqliteConnection Db;
    public TdsOut O = new();
    long txnId;
    readonly Dictionary<string, TableInfo> cache = new();
    int cacheVer = -1;
    (TableInfo t, List<string> cols, bool keepNulls) bulk;

    static readonly ConcurrentDictionary<string, TSqlFragment> Parsed = new();

    // ------------------------------------------------------------ connection
    public void Open(string db)
    {
        Db?.Dispose();
        MainDb = db;
        var path = Program.DbPath(db) ?? ":memory:";
        Db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString()) { DefaultTimeout = 20 };
        Db.Open();
        Funcs.Register(Db);
        Raw("PRAGMA foreign_keys=ON; PRAGMA trusted_schema=ON;");
        foreach (var other in Program.DbNames())
            if (!other.Equals(db, StringComparison.OrdinalIgnoreCase))
                Raw($"ATTACH DATABASE {Tr.Lit(Program.DbPath(other))} AS {Tr.Q(other)}");
        CurDb = db;
    }

    public void Raw(string sql)
    {
        using var c = Db.CreateCommand();
        c.CommandText = sql;
        c.ExecuteNonQuery();
    }

    public void Reset()
    {
        if (TranCount > 0) { Raw("ROLLBACK"); TranCount = 0; }
        using (var c = Db.CreateCommand())
        {
            c.CommandText = "SELECT name FROM temp.sqlite_master WHERE type IN ('table','view')";
            var names = new List<string>();
            using (var r = c.ExecuteReader()) while (r.Read()) names.Add(r.GetString(0));
            foreach (var n in names) Raw("DROP TABLE IF EXISTS temp." + Tr.Q(n));
            if (names.Count > 0) Program.Bump();
        }
        CurDb = LoginDb; NoCount = false; FmtOnly = false; Identity = null; RowCount = 0;
    }

    public string SchemaOf(string db, string name = null)
    {
        if (db.Equals(MainDb, StringComparison.OrdinalIgnoreCase)) return "main";
        var n = Program.DbNames().FirstOrDefault(x => x.Equals(db, StringComparison.OrdinalIgnoreCase));
        if (n != null) return n;
        if (Program.IsSystemDb(db) && Program.IsSystemDb(MainDb)) return "main";
        throw new SqlErr(208, $"Invalid object name '{db}.dbo.{name}'.");
    }

    public TableInfo Table(string schema, string name)
    {
        if (cacheVer != Program.SchemaVersion) { cache.Clear(); cacheVer = Program.SchemaVersion; }
        var key = schema + "|" + name.ToLowerInvariant();
        if (cache.TryGetValue(key, out var ti)) return ti;
        var pre = schema == "temp" ? "temp." : Tr.Q(schema) + ".";
        using (var c = Db.CreateCommand())
        {
            c.CommandText = $"SELECT name, type FROM {pre}sqlite_master WHERE type IN ('table','view') AND name = @n COLLATE NOCASE";
            c.Parameters.AddWithValue("@n", name);
            using var r = c.ExecuteReader();
            if (r.Read()) ti = new TableInfo { Schema = schema, Name = r.GetString(0), IsView = r.GetString(1) == "view" };
        }
        if (ti != null)
            using (var c = Db.CreateCommand())
            {
                c.CommandText = $"PRAGMA {pre}table_info({Tr.Q(ti.Name)})";
                using var r = c.ExecuteReader();
                while (r.Read())
                    ti.Cols.Add(new ColInfo { Name = r.GetString(1), Type = SqlType.Parse(r.IsDBNull(2) ? null : r.GetString(2)), NotNull = r.GetInt64(3) != 0, Default = r.IsDBNull(4) ? null : r.GetString(4), Pk = r.GetInt64(5) != 0 });
            }
        cache[key] = ti;
        return ti;
    }

    /// <summary>
    /// Object ids come from the lower-cased name alone, so same-named tables in two databases, or a
    /// table dropped and created again, share one id; SQL Server assigns object_id from its catalog
    /// when the object is created.
    /// </summary>
    static int Hash(string s) { unchecked { int h = 17; foreach (var ch in s.ToLowerInvariant()) h = h * 31 + ch; return (h & 0x3FFFFFFF) + 1000; } }
    public static int ObjHash(string name) => Hash(name);

    (string schema, string name) ParseName(string n)
    {
        var parts = Regex.Matches(n, @"\[([^\]]*)\]|""([^""]*)""|([^.\[\]""]+)|(?<=\.)(?=\.)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value).ToList();
        var raw = n.Split('.');
        var name = parts.Count > 0 ? parts[^1].Trim() : n;
        var db = raw.Length >= 3 ? raw[0].Trim('[', ']', ' ') : null;
        if (name.StartsWith('#') || "tempdb".Equals(db, StringComparison.OrdinalIgnoreCase)) return ("temp", name);
        return (SchemaOf(string.IsNullOrEmpty(db) ? CurDb : db, name), name);
    }

    public int? ObjectId(string n)
    {
        if (n == null) return null;
        try { var (s, name) = ParseName(n); return Table(s, name) == null ? null : Hash(name); }
        catch (SqlErr) { return null; }
    }
    public string IdentCurrent(string n)
    {
        var (s, name) = ParseName(n);
        var t = Table(s, name);
        if (t?.Ident == null) return "NULL";
        // tables made by older builds of the stand-in keep no value: their triggers take max + 1
        var kept = Table(t.Schema, "__identity") == null ? null : Scalar($"SELECT value FROM {(t.Schema == "temp" ? "temp." : Tr.Q(t.Schema) + ".")}\"__identity\" WHERE name = {Tr.Lit(t.Name)}", null);
        // With no value kept and an empty table this gives NULL, where SQL Server's IDENT_CURRENT
        // returns the seed for a table that has never had a row inserted.
        return Conv.Str(kept ?? Scalar($"SELECT max({Tr.Q(t.Ident.Name)}) FROM {t.Sql()}", null)) ?? "NULL";
    }
    /// <summary>
    /// A name not in the list falls to the default tuple, whose index 0 gives "5"; SQL Server's
    /// DB_ID returns NULL for a database that does not exist.
    /// </summary>
    public string DbId(string db) => (Program.DbNames().Select((x, i) => (x, i)).FirstOrDefault(p => p.x.Equals(db, StringComparison.OrdinalIgnoreCase)).i + 5).ToString(CultureInfo.InvariantCulture);

    public object ServerProperty(string p) => p?.ToLowerInvariant() switch
    {
        "engineedition" => 3,
        "productversion" => "16.0.4096.0",
        "productlevel" => "RTM",
        "productmajorversion" => "16",
        "edition" => "Developer Edition (64-bit)",
        "machinename" or "servername" or "instancename" => "STANDIN",
        "collation" => "SQL_Latin1_General_CP1_CI_AS",
        "isintegratedsecurityonly" or "isclustered" or "ishadrenabled" => 0,
        _ => null,
    };

    // The catalog views the program and its libraries ask for.
    public (string sql, List<Col> cols) SysView(string name, string db)
    {
        var s = SchemaOf(db ?? CurDb);
        var m = (s == "main" ? "main" : Tr.Q(s)) + ".sqlite_master";
        string user = $"name NOT LIKE 'sqlite%' AND name NOT LIKE '%__identity%'";
        Col C(string n, string t) => new(n, SqlType.Parse(t));
        switch (name)
        {
            case "sys.databases":
                return (string.Join(" UNION ALL ", new[] { "master", "tempdb" }.Concat(Program.DbNames()).Select((d, i) => $"SELECT {Tr.Lit(d)} AS name, {i + 1} AS database_id, 'SQL_Latin1_General_CP1_CI_AS' AS collation_name, 0 AS state, 0 AS is_read_only")),
                        new() { C("name", "nvarchar(128)"), C("database_id", "int"), C("collation_name", "nvarchar(128)"), C("state", "tinyint"), C("is_read_only", "bit") });
            case "sys.tables": case "sys.objects": case "sys.views": case "sys.all_objects":
                {
                    var filter = name == "sys.tables" ? "type = 'table'" : name == "sys.views" ? "type = 'view'" : "type IN ('table','view')";
                    // Only user tables and views are listed, all under schema_id 1; SQL Server's
                    // sys.objects also holds constraints, procedures and other objects, and
                    // sys.all_objects adds the system ones.
                    return ($"SELECT name, t_objid(name) AS object_id, 1 AS schema_id, CASE type WHEN 'view' THEN 'V' ELSE 'U' END AS type, CASE type WHEN 'view' THEN 'VIEW' ELSE 'USER_TABLE' END AS type_desc FROM {m} WHERE {filter} AND {user}",
                            new() { C("name", "nvarchar(128)"), C("object_id", "int"), C("schema_id", "int"), C("type", "char(2)"), C("type_desc", "nvarchar(60)") });
                }
            case "sys.schemas":
                // A single dbo row, where SQL Server lists every schema of the database, such as
                // sys, guest and INFORMATION_SCHEMA.
                return ("SELECT 'dbo' AS name, 1 AS schema_id", new() { C("name", "nvarchar(128)"), C("schema_id", "int") });
            case "sys.columns":
                return ($"SELECT t_objid(o.name) AS object_id, p.name AS name, p.cid + 1 AS column_id, CASE WHEN p.\"notnull\" THEN 0 ELSE 1 END AS is_nullable, CASE WHEN p.type LIKE '%identity%' THEN 1 ELSE 0 END AS is_identity FROM {m} o JOIN pragma_table_info(o.name, {Tr.Lit(s)}) p WHERE o.type IN ('table','view') AND o.{user}",
                        new() { C("object_id", "int"), C("name", "nvarchar(128)"), C("column_id", "int"), C("is_nullable", "bit"), C("is_identity", "bit") });
            case "information_schema.tables":
                return ($"SELECT {Tr.Lit(db ?? CurDb)} AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME, CASE type WHEN 'view' THEN 'VIEW' ELSE 'BASE TABLE' END AS TABLE_TYPE FROM {m} WHERE type IN ('table','view') AND {user}",
                        new() { C("TABLE_CATALOG", "nvarchar(128)"), C("TABLE_SCHEMA", "nvarchar(128)"), C("TABLE_NAME", "nvarchar(128)"), C("TABLE_TYPE", "varchar(10)") });
            case "information_schema.columns":
                return ($"SELECT {Tr.Lit(db ?? CurDb)} AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, o.name AS TABLE_NAME, p.name AS COLUMN_NAME, p.cid + 1 AS ORDINAL_POSITION, CASE WHEN p.\"notnull\" THEN 'NO' ELSE 'YES' END AS IS_NULLABLE, t_basetype(p.type) AS DATA_TYPE FROM {m} o JOIN pragma_table_info(o.name, {Tr.Lit(s)}) p WHERE o.type IN ('table','view') AND o.{user}",
                        new() { C("TABLE_CATALOG", "nvarchar(128)"), C("TABLE_SCHEMA", "nvarchar(128)"), C("TABLE_NAME", "nvarchar(128)"), C("COLUMN_NAME", "nvarchar(128)"), C("ORDINAL_POSITION", "int"), C("IS_NULLABLE", "varchar(3)"), C("DATA_TYPE", "nvarchar(128)") });
        }
        throw new SqlErr(208, $"Invalid object name '{name}'.");
    }

    // ------------------------------------------------------------ running SQL on SQLite
    SqliteCommand Cmd(string sql, Tr tr)
    {
        var c = Db.CreateCommand();
        c.CommandText = sql;
        if (tr != null)
            foreach (var (v, p) in tr.Params) c.Parameters.AddWithValue(p, Conv.ToDb(Vars[v].Value));
        return c;
    }

    public object Scalar(string sql, Tr tr)
    {
        using var c = Cmd(sql, tr);
        var v = c.ExecuteScalar();
        return v is DBNull ? null : v;
    }

    int NonQuery(string sql, Tr tr)
    {
        using var c = Cmd(sql, tr);
        return c.ExecuteNonQuery();
    }

    List<object[]> Rows(string sql, Tr tr, out string[] names)
    {
        using var c = Cmd(sql, tr);
        using var r = c.ExecuteReader();
        names = Enumerable.Range(0, r.FieldCount).Select(r.GetName).ToArray();
        var rows = new List<object[]>();
        while (r.Read())
        {
            var a = new object[r.FieldCount];
            r.GetValues(a);
            for (int i = 0; i < a.Length; i++) if (a[i] is DBNull) a[i] = null;
            rows.Add(a);
        }
        return rows;
    }

    public static SqlErr Map(SqliteException e, Session s)
    {
        var m = e.Message;
        var mm = Regex.Match(m, @"tsqlerr:(\d+):(.*?)(?:'\.?)?$", RegexOptions.Singleline);
        if (mm.Success) return new SqlErr(int.Parse(mm.Groups[1].Value), mm.Groups[2].Value.TrimEnd('\'', '.') + ".");
        string After(string key) { var i = m.IndexOf(key, StringComparison.Ordinal); return i < 0 ? null : m[(i + key.Length)..].Trim().TrimEnd('.').TrimEnd('\''); }
        string Last(string x) => x.Contains('.') ? x[(x.LastIndexOf('.') + 1)..] : x;
        if (After("no such table: ") is string t) return new SqlErr(208, $"Invalid object name '{Last(t)}'.");
        if (After("no such column: ") is string c) return new SqlErr(207, $"Invalid column name '{Last(c)}'.");
        if (After("has no column named ") is string c2) return new SqlErr(207, $"Invalid column name '{c2}'.");
        if (After("UNIQUE constraint failed: ") is string u)
        {
            var parts = u.Split(',').Select(x => x.Trim()).ToList();
            var table = parts[0].Split('.')[0];
            var cols = parts.Select(Last).ToList();
            TableInfo ti = null;
            try { ti = s?.Table(s.SchemaOf(s.CurDb), table) ?? s?.Table("temp", table); } catch (SqlErr) { }
            bool pk = ti != null && ti.Cols.Where(x => x.Pk).Select(x => x.Name).OrderBy(x => x).SequenceEqual(cols.OrderBy(x => x), StringComparer.OrdinalIgnoreCase);
            // The constraint and index names are built from the table and column names, not read
            // from the schema; SQL Server reports the name the constraint or index actually has.
            return pk ? new SqlErr(2627, $"Violation of PRIMARY KEY constraint 'PK_{table}'. Cannot insert duplicate key in object 'dbo.{table}'.")
                      : new SqlErr(2601, $"Cannot insert duplicate key row in object 'dbo.{table}' with unique index 'IX_{table}_{string.Join("_", cols)}'.");
        }
        if (After("NOT NULL constraint failed: ") is string nn)
        {
            var tc = nn.Split('.');
            return new SqlErr(515, $"Cannot insert the value NULL into column '{tc[^1]}', table '{s?.CurDb}.dbo.{tc[0]}'; column does not allow nulls. INSERT fails.");
        }
        if (m.Contains("FOREIGN KEY constraint failed")) return new SqlErr(547, "The statement conflicted with a FOREIGN KEY constraint.");
        if (m.Contains("syntax error") || m.Contains("near \"")) return new SqlErr(102, "Incorrect syntax (" + m + ")");
        if (After("no such function: ") is string f) return new SqlErr(195, $"'{f}' is not a recognized built-in function name.");
        if (m.Contains("database is locked") || m.Contains("database table is locked")) return new SqlErr(1222, "Lock request time out period exceeded.");
        return new SqlErr(50000, m);
    }

    // ------------------------------------------------------------ batches
    public static TSqlFragment Parse(string sql)
    {
        if (Parsed.TryGetValue(sql, out var f)) return f;
        var parser = new TSql160Parser(true);
        f = parser.Parse(new StringReader(sql), out var errs);
        if (errs.Count > 0)
        {
            var e = errs[0];
            throw new SqlErr(102, e.Message.StartsWith("Incorrect syntax") ? e.Message : $"Incorrect syntax near line {e.Line}: {e.Message}");
        }
        if (Parsed.Count > 500) Parsed.Clear();
        Parsed[sql] = f;
        return f;
    }

    // Runs a batch (or the statement of sp_executesql); writes its tokens but not the closing DONE.
    public void RunBatch(string sql)
    {
        var script = (TSqlScript)Parse(sql);
        foreach (var b in script.Batches)
        {
            // Any error leaves the batch and the rest of the script; in SQL Server many runtime
            // errors, such as a key violation, end only the statement, and the batch goes on with
            // the next one.
            try { foreach (var st in b.Statements) Exec(st); }
            catch (ReturnSignal) { }
            catch (SqliteException e) { throw Map(e, this); }
        }
    }

    void Done(int curCmd, long count, bool withCount = true)
    {
        O.Done(InRpc ? 0xFF : 0xFD, 0x01 | (withCount && !NoCount ? 0x10 : 0), curCmd, count);
    }

    void Exec(TSqlStatement st)
    {
        Current = st;
        try { ExecInner(st); LastError = 0; }
        catch (SqliteException e) { var err = Map(e, this); LastError = err.Number; throw err; }
        catch (SqlErr e) { LastError = e.Number; throw; }
    }

    void ExecInner(TSqlStatement st)
    {
        switch (st)
        {
            case SelectStatement s: Select(s); break;
            case InsertStatement i:
                {
                    if (i.InsertSpecification.OutputClause != null || i.InsertSpecification.OutputIntoClause != null) throw Tr.NotSup(i.InsertSpecification.OutputClause ?? (TSqlFragment)i.InsertSpecification.OutputIntoClause);
                    var tr = new Tr(this);
                    var sql = tr.With(i.WithCtesAndXmlNamespaces, null) + tr.Insert(i.InsertSpecification, out var ti);
                    Dml(sql, tr, 0xC3, ti);
                    break;
                }
            case UpdateStatement u:
                {
                    if (u.UpdateSpecification.OutputClause != null) throw Tr.NotSup(u.UpdateSpecification.OutputClause);
                    var tr = new Tr(this);
                    var pre = tr.With(u.WithCtesAndXmlNamespaces, null);
                    Dml(pre + tr.Update(u.UpdateSpecification, out _), tr, 0xC5, null);
                    break;
                }
            case DeleteStatement d:
                {
                    if (d.DeleteSpecification.OutputClause != null) throw Tr.NotSup(d.DeleteSpecification.OutputClause);
                    var tr = new Tr(this);
                    var pre = tr.With(d.WithCtesAndXmlNamespaces, null);
                    Dml(pre + tr.Delete(d.DeleteSpecification, out _), tr, 0xC4, null);
                    break;
                }
            case CreateTableStatement c: CreateTable(c); break;
            case CreateIndexStatement ci: CreateIndex(ci); break;
            case ViewStatementBody v: CreateView(v); break;
            case DropTableStatement dt: DropObjects(dt.Objects, dt.IsIfExists, "TABLE", 3701); break;
            case DropViewStatement dv: DropObjects(dv.Objects, dv.IsIfExists, "VIEW", 3701); break;
            case DropIndexStatement di:
                foreach (var cl in di.DropIndexClauses)
                {
                    if (cl is not DropIndexClause dc) throw Tr.NotSup(cl);
                    var o = new Tr(this).Obj(dc.Object);
                    Raw("DROP INDEX " + (di.IsIfExists ? "IF EXISTS " : "") + (o.schema == "temp" ? "temp." : Tr.Q(o.schema) + ".") + Tr.Q(o.name + "." + dc.Index.Value));
                }
                Program.Bump(); break;
            case TruncateTableStatement tt:
                {
                    var o = new Tr(this).Obj(tt.TableName);
                    var ti = Table(o.schema, o.name) ?? throw new SqlErr(4701, $"Cannot find the object \"{o.name}\" because it does not exist or you do not have permissions.");
                    Raw("DELETE FROM " + ti.Sql());
                    if (ti.Ident != null && Table(o.schema, "__identity") != null) Raw($"UPDATE {(o.schema == "temp" ? "temp." : Tr.Q(o.schema) + ".")}\"__identity\" SET value = NULL WHERE name = {Tr.Lit(ti.Name)}");
                    break;
                }
            case AlterTableAddTableElementStatement at: AlterAdd(at); break;
            case AlterTableDropTableElementStatement ad:
                {
                    var o = new Tr(this).Obj(ad.SchemaObjectName);
                    foreach (var el in ad.AlterTableDropTableElements)
                        if (el.TableElementType == TableElementType.Column)
                            Raw($"ALTER TABLE {new Tr(this).ObjSql(o)} DROP COLUMN {Tr.Q(el.Name.Value)}");
                    Program.Bump(); break;
                }
            // These statements are accepted and do nothing here, whereas SQL Server carries them
            // out.
            case AlterTableConstraintModificationStatement: case CreateSchemaStatement: case CreateDatabaseStatement: case AlterDatabaseStatement: break;
            case IfStatement ifs:
                if (Cond(ifs.Predicate)) Exec(ifs.ThenStatement);
                else if (ifs.ElseStatement != null) Exec(ifs.ElseStatement);
                break;
            case BeginEndBlockStatement be: foreach (var x in be.StatementList.Statements) Exec(x); break;
            case WhileStatement w:
                while (Cond(w.Predicate))
                {
                    try { Exec(w.Statement); }
                    catch (BreakSignal b) { if (!b.Continue) break; }
                }
                break;
            case BreakStatement: throw new BreakSignal();
            case ContinueStatement: throw new BreakSignal { Continue = true };
            case ReturnStatement: throw new ReturnSignal();
            case TryCatchStatement tc:
                try { foreach (var x in tc.TryStatements.Statements) Exec(x); }
                catch (SqlErr) { foreach (var x in tc.CatchStatements.Statements) Exec(x); }
                break;
            case DeclareVariableStatement dv:
                foreach (var d in dv.Declarations)
                {
                    var v = new Var { Type = Tr.DT(d.DataType) };
                    // Declaring a name again silently replaces the variable, and variables stay in
                    // the session across batches; SQL Server refuses a second declaration in one
                    // batch with error 134 and drops variables when the batch ends.
                    Vars[d.VariableName.Value.ToLowerInvariant()] = v;
                    if (d.Value != null) v.Value = Eval(d.Value, v.Type);
                }
                break;
            case DeclareTableVariableStatement tv:
                {
                    var name = "@" + tv.Body.VariableName.Value.TrimStart('@').ToLowerInvariant();
                    // The table variable is a temp table named after it. A new declaration drops
                    // it, and otherwise it outlives the batch until Reset, unlike SQL Server,
                    // where a table variable lives for one batch only.
                    Raw("DROP TABLE IF EXISTS temp." + Tr.Q(name));
                    CreateTableSql(("temp", name), tv.Body.Definition);
                    break;
                }
            case SetVariableStatement sv:
                {
                    var name = sv.Variable.Name.ToLowerInvariant();
                    if (!Vars.TryGetValue(name, out var v)) throw new SqlErr(137, $"Must declare the scalar variable \"{sv.Variable.Name}\".");
                    // Only a plain = assignment is taken; SQL Server also accepts compound forms
                    // such as SET @x += 1.
                    if (sv.AssignmentKind != AssignmentKind.Equals || sv.Expression == null) throw Tr.NotSup(sv);
                    v.Value = Eval(sv.Expression, v.Type);
                    break;
                }
            case BeginTransactionStatement: Begin(); break;
            case CommitTransactionStatement:
                if (TranCount == 0) throw new SqlErr(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                if (--TranCount == 0) { Raw("COMMIT"); O.EnvChange(9, Array.Empty<byte>(), BitConverter.GetBytes(txnId)); }
                break;
            case RollbackTransactionStatement rb:
                // A name that is not a savepoint rolls back the whole transaction; SQL Server
                // accepts only the outermost transaction's name there and raises error 6401 for
                // any other.
                if (rb.Name != null && TranCount > 0 && Savepoints.Contains(rb.Name.Value.ToLowerInvariant())) { Raw("ROLLBACK TO " + Tr.Q(rb.Name.Value.ToLowerInvariant())); break; }
                if (TranCount == 0) throw new SqlErr(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                Rollback(); break;
            case SaveTransactionStatement sp:
                Savepoints.Add(sp.Name.Value.ToLowerInvariant()); Raw("SAVEPOINT " + Tr.Q(sp.Name.Value.ToLowerInvariant())); break;
            case UseStatement us: Use(us.DatabaseName.Value); break;
            case PredicateSetStatement ps:
                if ((ps.Options & SetOptions.NoCount) != 0) NoCount = ps.IsOn;
                if ((ps.Options & SetOptions.FmtOnly) != 0) FmtOnly = ps.IsOn;
                break;
            // These SET statements are ignored: SET ROWCOUNT limits nothing, and SET
            // IDENTITY_INSERT changes nothing here, while SQL Server refuses explicit identity
            // values unless IDENTITY_INSERT is ON.
            case SetTransactionIsolationLevelStatement: case SetIdentityInsertStatement: case SetCommandStatement: case SetOnOffStatement: case SetRowCountStatement: case SetTextSizeStatement: case SetErrorLevelStatement: break;
            case ExecuteStatement ex: Execute(ex); break;
            case InsertBulkStatement ib:
                {
                    var o = new Tr(this).Obj(ib.To);
                    var ti = Table(o.schema, o.name) ?? throw new SqlErr(208, $"Invalid object name '{o.name}'.");
                    bulk = (ti, ib.ColumnDefinitions.Select(c => c.Column.ColumnIdentifier.Value).ToList(), ib.Options.Any(x => x.OptionKind == BulkInsertOptionKind.KeepNulls));
                    Done(0, 0, false);
                    break;
                }
            case PrintStatement pr: O.Message(false, 0, 0, Conv.Str(Eval(pr.Expression, SqlType.NVar()))); break;
            case RaiseErrorStatement re:
                {
                    // Only the message and the severity are read. The state and any substitution
                    // arguments are ignored, so % placeholders are not filled in the way SQL
                    // Server fills them.
                    var msg = Conv.Str(Eval(re.FirstParameter, SqlType.NVar()));
                    var sev = System.Convert.ToInt32(Eval(re.SecondParameter, new SqlType("int")));
                    if (sev > 10) throw new SqlErr(50000, msg, (byte)sev);
                    O.Message(false, 50000, (byte)sev, msg); break;
                }
            case ThrowStatement th:
                // A bare THROW raises the last error number with a fixed text; SQL Server rethrows
                // the caught error with its own message and refuses a bare THROW outside a CATCH
                // block.
                if (th.ErrorNumber == null) throw new SqlErr(LastError == 0 ? 50000 : LastError, "Rethrown error.");
                throw new SqlErr(System.Convert.ToInt32(Eval(th.ErrorNumber, new SqlType("int"))), Conv.Str(Eval(th.Message, SqlType.NVar())));
            default: throw Tr.NotSup(st);
        }
    }
    readonly HashSet<string> Savepoints = new();

    public void Begin()
    {
        if (TranCount++ == 0)
        {
            Raw("BEGIN IMMEDIATE");  // takes the write lock now: two writers never wait on each other's upgrade
            txnId = Program.NextTxn();
            O.EnvChange(8, BitConverter.GetBytes(txnId), Array.Empty<byte>());
        }
    }
    public void Commit()
    {
        if (TranCount == 0) return;
        TranCount = 0; Savepoints.Clear();
        Raw("COMMIT");
        O.EnvChange(9, Array.Empty<byte>(), BitConverter.GetBytes(txnId));
    }
    public void Rollback()
    {
        if (TranCount == 0) return;
        TranCount = 0; Savepoints.Clear();
        try { Raw("ROLLBACK"); } catch (SqliteException) { }
        O.EnvChange(10, Array.Empty<byte>(), BitConverter.GetBytes(txnId));
    }

    public void Use(string db)
    {
        var n = Program.DbNames().FirstOrDefault(x => x.Equals(db, StringComparison.OrdinalIgnoreCase)) ?? (Program.IsSystemDb(db) && Program.IsSystemDb(MainDb) ? db : null);
        if (n == null) throw new SqlErr(911, $"Database '{db}' does not exist. Make sure that the name is entered correctly.");
        O.EnvChangeStr(1, n, CurDb);
        CurDb = n;
        O.Message(false, 5701, 0, $"Changed database context to '{n}'.");
    }

    bool Cond(BooleanExpression b)
    {
        var tr = new Tr(this);
        var sql = "SELECT CASE WHEN " + tr.B(b, new Scope(null)) + " THEN 1 ELSE 0 END";
        return System.Convert.ToInt64(Scalar(sql, tr)) == 1;
    }

    object Eval(ScalarExpression x, SqlType t)
    {
        var tr = new Tr(this);
        var e = tr.E(x, new Scope(null), out var xt);
        e = tr.Assign(e, xt, x, t);
        return Conv.ToClr(t, Scalar("SELECT " + e, tr));
    }

    void Dml(string sql, Tr tr, int curCmd, TableInfo inserted)
    {
        if (FmtOnly) return;
        int n = NonQuery(sql, tr);
        RowCount = n;
        if (inserted?.Ident != null && n > 0)
            Identity = System.Convert.ToInt64(Scalar($"SELECT {Tr.Q(inserted.Ident.Name)} FROM {inserted.Sql()} WHERE rowid = last_insert_rowid()", null));
        Done(curCmd, n);
    }

    void Select(SelectStatement s)
    {
        var tr = new Tr(this);
        var sql = tr.With(s.WithCtesAndXmlNamespaces, null) + tr.Query(s.QueryExpression, null, out var cols);
        if (s.Into != null)
        {
            var o = tr.Obj(s.Into);
            if (Table(o.schema, o.name) != null) throw new SqlErr(2714, $"There is already an object named '{o.name}' in the database.");
            // The new table gets only column names and types. It has no NOT NULL, and no identity
            // property, because the type is rebuilt without it; SQL Server's SELECT INTO carries
            // over the source columns' identity property and nullability.
            Raw("CREATE TABLE " + tr.ObjSql(o) + " (" + string.Join(", ", cols.Select(c => Tr.Q(c.Name) + " " + (c.Type == null || c.Type.Cat == Cat.Null ? "" : new SqlType(c.Type.Name, c.Type.Len, c.Type.Prec, c.Type.Scale).Decl()) + (c.Type?.Cat is Cat.Str or Cat.Guid ? " COLLATE CI" : ""))) + ")");
            Program.Bump();
            Dml("INSERT INTO " + tr.ObjSql(o) + " " + sql, tr, 0xC3, null);
            return;
        }
        if (tr.Assigns.Count > 0)
        {
            var rows = Rows(sql, tr, out _);
            if (rows.Count > 0)
                for (int i = 0; i < tr.Assigns.Count; i++) { var v = Vars[tr.Assigns[i]]; v.Value = Conv.ToClr(v.Type, rows[^1][i]); }
            RowCount = rows.Count;
            return;
        }
        if (FmtOnly) sql = "SELECT * FROM (" + sql + ") WHERE 0";
        var raw = Rows(sql, tr, out var names);
        Result(cols, names, raw);
        RowCount = raw.Count;
        Done(0xC1, raw.Count);
    }

    void Result(List<Col> cols, string[] names, List<object[]> raw)
    {
        var rc = new List<Col>();
        for (int i = 0; i < names.Length; i++)
        {
            var c = cols.Count == names.Length ? cols[i] : new Col(names[i], null);
            var t = c.Type;
            if (t == null || t.Cat == Cat.Null) t = Conv.FromValues(raw.Select(r => r[i]));
            rc.Add(new Col(c.Name, t, c.Identity));
        }
        var rows = raw.Select(r => r.Select((v, i) => Conv.ToClr(rc[i].Type, v)).ToArray()).ToList();
        O.ResultSet(rc, rows);
    }

    // ------------------------------------------------------------ DDL
    string ColumnDef(ColumnDefinition col, Tr tr, List<string> pk, List<string> extra, (string schema, string name) table)
    {
        var t = col.DataType == null ? null : Tr.DT(col.DataType);
        var name = col.ColumnIdentifier.Value;
        if (col.IdentityOptions != null)
        {
            t.Identity = true;
            long seed = col.IdentityOptions.IdentitySeed == null ? 1 : System.Convert.ToInt64(Eval(col.IdentityOptions.IdentitySeed, new SqlType("bigint")));
            long inc = col.IdentityOptions.IdentityIncrement == null ? 1 : System.Convert.ToInt64(Eval(col.IdentityOptions.IdentityIncrement, new SqlType("bigint")));
            // the last value handed out is kept per table in "__identity" (as SQL Server's IDENT_CURRENT): deleted
            // values are never handed out again; an explicit value beyond it (IDENTITY_INSERT) moves it on
            string tn = Tr.Q(table.name), c = "NEW." + Tr.Q(name), key = Tr.Lit(table.name), pre = table.schema == "temp" ? "temp." : Tr.Q(table.schema) + ".";
            extra.Add($"CREATE TABLE IF NOT EXISTS {pre}\"__identity\" (name TEXT PRIMARY KEY, value INTEGER)");
            extra.Add($"INSERT OR REPLACE INTO {pre}\"__identity\" VALUES ({key}, NULL)");
            extra.Add($"CREATE {(table.schema == "temp" ? "TEMP TRIGGER " : "TRIGGER " + Tr.Q(table.schema) + ".")}{Tr.Q(table.name + "__identity")} AFTER INSERT ON {tn} FOR EACH ROW BEGIN "
                      + $"UPDATE \"__identity\" SET value = CASE WHEN {c} IS NULL THEN ifnull(value + {inc}, {seed}) ELSE {(inc > 0 ? "max" : "min")}(ifnull(value, {c}), {c}) END WHERE name = {key}; "
                      + $"UPDATE {tn} SET {Tr.Q(name)} = (SELECT value FROM \"__identity\" WHERE name = {key}) WHERE rowid = NEW.rowid AND {c} IS NULL; END");
        }
        var sb = new System.Text.StringBuilder(Tr.Q(name));
        if (col.ComputedColumnExpression != null)
        {
            var e = tr.E(col.ComputedColumnExpression, new Scope(null), out var ct);
            return sb.Append(' ').Append(ct?.Decl() ?? "").Append(" GENERATED ALWAYS AS (").Append(e).Append(") VIRTUAL").ToString();
        }
        sb.Append(' ').Append(t.Decl());
        bool isPk = false;
        foreach (var c in col.Constraints)
            switch (c)
            {
                // NOT NULL is left off identity columns, which the trigger fills after the row is
                // in, so the catalog views show them as nullable; SQL Server's identity columns
                // never allow nulls.
                case NullableConstraintDefinition n when !n.Nullable && !t.Identity: sb.Append(" NOT NULL"); break;
                case UniqueConstraintDefinition u when u.IsPrimaryKey: isPk = true; pk.Add(name); break;
                case UniqueConstraintDefinition: sb.Append(" UNIQUE"); break;
                case ForeignKeyConstraintDefinition fk:
                    sb.Append(" REFERENCES ").Append(Tr.Q(fk.ReferenceTableName.BaseIdentifier.Value));
                    if (fk.ReferencedTableColumns.Count > 0) sb.Append(" (").Append(string.Join(", ", fk.ReferencedTableColumns.Select(x => Tr.Q(x.Value)))).Append(')');
                    // Only ON DELETE CASCADE is kept. Other actions, such as SET NULL or ON UPDATE
                    // CASCADE, which SQL Server supports, are dropped.
                    if (fk.DeleteAction == DeleteUpdateAction.Cascade) sb.Append(" ON DELETE CASCADE");
                    break;
            }
        if (isPk && !t.Identity && !sb.ToString().Contains(" NOT NULL")) sb.Append(" NOT NULL");
        if (col.DefaultConstraint != null) sb.Append(" DEFAULT (").Append(tr.Assign(tr.E(col.DefaultConstraint.Expression, new Scope(null), out var dt), dt, col.DefaultConstraint.Expression, t)).Append(')');
        if (t.Cat is Cat.Str or Cat.Guid) sb.Append(" COLLATE CI");
        if (t.Identity && !isPk) extra.Add($"CREATE INDEX {(table.schema == "temp" ? "temp." : Tr.Q(table.schema) + ".")}{Tr.Q(table.name + "__identity_ix")} ON {Tr.Q(table.name)} ({Tr.Q(name)})");
        return sb.ToString();
    }

    void CreateTable(CreateTableStatement c)
    {
        var tr = new Tr(this);
        var o = tr.Obj(c.SchemaObjectName);
        if (Table(o.schema, o.name) != null) throw new SqlErr(2714, $"There is already an object named '{o.name}' in the database.");
        if (c.SelectStatement != null) throw Tr.NotSup(c);
        CreateTableSql(o, c.Definition);
    }

    void CreateTableSql((string schema, string name) o, TableDefinition def)
    {
        var tr = new Tr(this);
        var pk = new List<string>(); var extra = new List<string>();
        var parts = def.ColumnDefinitions.Select(col => ColumnDef(col, tr, pk, extra, o)).ToList();
        foreach (var k in def.TableConstraints)
            switch (k)
            {
                case UniqueConstraintDefinition u when u.IsPrimaryKey: pk.AddRange(u.Columns.Select(x => x.Column.MultiPartIdentifier.Identifiers.Last().Value)); break;
                case UniqueConstraintDefinition u: parts.Add("UNIQUE (" + string.Join(", ", u.Columns.Select(x => Tr.Q(x.Column.MultiPartIdentifier.Identifiers.Last().Value))) + ")"); break;
                case ForeignKeyConstraintDefinition fk:
                    parts.Add("FOREIGN KEY (" + string.Join(", ", fk.Columns.Select(x => Tr.Q(x.Value))) + ") REFERENCES " + Tr.Q(fk.ReferenceTableName.BaseIdentifier.Value)
                              + (fk.ReferencedTableColumns.Count > 0 ? " (" + string.Join(", ", fk.ReferencedTableColumns.Select(x => Tr.Q(x.Value))) + ")" : "")
                              + (fk.DeleteAction == DeleteUpdateAction.Cascade ? " ON DELETE CASCADE" : ""));
                    break;
            }
        if (pk.Count > 0) parts.Add("PRIMARY KEY (" + string.Join(", ", pk.Select(Tr.Q)) + ")");
        Raw("CREATE TABLE " + tr.ObjSql(o) + " (" + string.Join(", ", parts) + ")");
        foreach (var x in extra) Raw(x);
        foreach (var ix in def.Indexes)
            Raw("CREATE " + (ix.Unique ? "UNIQUE " : "") + "INDEX " + (o.schema == "temp" ? "temp." : Tr.Q(o.schema) + ".") + Tr.Q(o.name + "." + ix.Name.Value) + " ON " + Tr.Q(o.name) + " (" + string.Join(", ", ix.Columns.Select(x => Tr.Q(x.Column.MultiPartIdentifier.Identifiers.Last().Value) + (x.SortOrder == SortOrder.Descending ? " DESC" : ""))) + ")");
        Program.Bump();
    }

    void AlterAdd(AlterTableAddTableElementStatement at)
    {
        var tr = new Tr(this);
        var o = tr.Obj(at.SchemaObjectName);
        var ti = Table(o.schema, o.name) ?? throw new SqlErr(4902, $"Cannot find the object \"{o.name}\" because it does not exist or you do not have permissions.");
        var pk = new List<string>(); var extra = new List<string>();
        foreach (var col in at.Definition.ColumnDefinitions)
            Raw("ALTER TABLE " + ti.Sql() + " ADD COLUMN " + ColumnDef(col, tr, pk, extra, o));
        foreach (var x in extra) Raw(x);
        foreach (var k in at.Definition.TableConstraints)
            if (k is UniqueConstraintDefinition u)
                Raw("CREATE UNIQUE INDEX " + (o.schema == "temp" ? "temp." : Tr.Q(o.schema) + ".") + Tr.Q(o.name + "." + (u.ConstraintIdentifier?.Value ?? "uq" + Environment.TickCount)) + " ON " + Tr.Q(o.name) + " (" + string.Join(", ", u.Columns.Select(x => Tr.Q(x.Column.MultiPartIdentifier.Identifiers.Last().Value))) + ")");
            else if (k is DefaultConstraintDefinition) throw Tr.NotSup(k);
        Program.Bump();
    }

    void CreateIndex(CreateIndexStatement ci)
    {
        var tr = new Tr(this);
        var o = tr.Obj(ci.OnName);
        var ti = Table(o.schema, o.name) ?? throw new SqlErr(1088, $"Cannot find the object \"{o.name}\" because it does not exist or you do not have permissions.");
        var sc = new Scope(null);
        sc.Srcs.Add(new Src { Alias = o.name, Table = ti, Cols = ti.Cols.Select(c => new Col(c.Name, c.Type)).ToList() });
        Raw("CREATE " + (ci.Unique ? "UNIQUE " : "") + "INDEX " + (o.schema == "temp" ? "temp." : Tr.Q(o.schema) + ".") + Tr.Q(o.name + "." + ci.Name.Value) + " ON " + Tr.Q(ti.Name)
            + " (" + string.Join(", ", ci.Columns.Select(x => Tr.Q(x.Column.MultiPartIdentifier.Identifiers.Last().Value) + (x.SortOrder == SortOrder.Descending ? " DESC" : ""))) + ")"
            + (ci.FilterPredicate != null ? " WHERE " + tr.B(ci.FilterPredicate, sc) : ""));
        Program.Bump();
    }

    void CreateView(ViewStatementBody v)
    {
        var tr = new Tr(this) { ViewBody = true };
        var o = tr.Obj(v.SchemaObjectName);
        var pre = o.schema == "temp" ? "temp." : Tr.Q(o.schema) + ".";
        // ALTER VIEW on a view that does not exist creates it here, whereas SQL Server raises an
        // error for it.
        if (v is AlterViewStatement or CreateOrAlterViewStatement) Raw("DROP VIEW IF EXISTS " + pre + Tr.Q(o.name));
        else if (Table(o.schema, o.name) != null) throw new SqlErr(2714, $"There is already an object named '{o.name}' in the database.");
        var sql = tr.With(v.SelectStatement.WithCtesAndXmlNamespaces, null) + tr.Query(v.SelectStatement.QueryExpression, null, out var cols);
        if (tr.Params.Count > 0) throw new SqlErr(4510, "Variables are not allowed in a view.");
        var names = v.Columns.Count > 0 ? v.Columns.Select(x => x.Value).ToList() : cols.Select(c => c.Name).ToList();
        Raw("CREATE VIEW " + pre + Tr.Q(o.name) + " (" + string.Join(", ", names.Select(Tr.Q)) + ") AS " + sql);
        Program.Bump();
    }

    void DropObjects(IList<SchemaObjectName> objs, bool ifExists, string kind, int err)
    {
        var tr = new Tr(this);
        foreach (var n in objs)
        {
            var o = tr.Obj(n);
            var ti = Table(o.schema, o.name);
            if (ti == null || ti.IsView != (kind == "VIEW"))
            {
                if (ifExists) continue;
                throw new SqlErr(err, $"Cannot drop the {kind.ToLowerInvariant()} '{o.name}', because it does not exist or you do not have permission.");
            }
            Raw("DROP " + kind + " " + ti.Sql());
        }
        Program.Bump();
    }

    // ------------------------------------------------------------ EXEC
    void Execute(ExecuteStatement ex)
    {
        if (ex.ExecuteSpecification.ExecutableEntity is not ExecutableProcedureReference pr || pr.ProcedureReference?.ProcedureReference == null) throw Tr.NotSup(ex);
        var name = pr.ProcedureReference.ProcedureReference.Name.BaseIdentifier.Value.ToLowerInvariant();
        var args = pr.Parameters;
        switch (name)
        {
            case "sp_tablecollations_100": case "sp_tablecollations_90":
                {
                    var n = Conv.Str(Eval(args[0].ParameterValue, SqlType.NVar()));
                    var db = pr.ProcedureReference.ProcedureReference.Name.DatabaseIdentifier?.Value;
                    var (s, t) = ParseName((string.IsNullOrEmpty(db) ? "" : db + ".") + n.TrimStart('.'));
                    if (n.TrimStart('.').StartsWith("[#") || n.TrimStart('.').StartsWith("#")) s = "temp";
                    var ti = Table(s, t) ?? throw new SqlErr(208, $"Invalid object name '{t}'.");
                    var cols = new List<Col> { new("colid", new SqlType("int")), new("name", SqlType.NVar(128)), new("tds_collation_100", new SqlType("binary", 5)), new("collation_100", SqlType.NVar(128)) };
                    var rows = ti.Cols.Select((c, i) => new object[] { i + 1, c.Name, c.Type?.Cat == Cat.Str ? TdsType.Collation : null, c.Type?.Cat == Cat.Str ? "SQL_Latin1_General_CP1_CI_AS" : null }).ToList();
                    O.ResultSet(cols, rows);
                    Done(0xE0, rows.Count);
                    break;
                }
            case "sp_executesql":
                {
                    var saved = Vars;
                    var inner = new Dictionary<string, Var>();
                    if (args.Count > 1)
                    {
                        var decl = Conv.Str(Eval(args[1].ParameterValue, SqlType.NVar()));
                        // OUTPUT is stripped from the parameter list, so no output value is copied
                        // back to the caller as SQL Server does.
                        var dv = (DeclareVariableStatement)((TSqlScript)Parse("DECLARE " + Regex.Replace(decl, @"\b(OUTPUT|OUT)\b", "", RegexOptions.IgnoreCase))).Batches[0].Statements[0];
                        foreach (var d in dv.Declarations) inner[d.VariableName.Value.ToLowerInvariant()] = new Var { Type = Tr.DT(d.DataType) };
                        int pos = 0;
                        foreach (var a in args.Skip(2))
                        {
                            var key = a.Variable?.Name.ToLowerInvariant() ?? dv.Declarations[pos].VariableName.Value.ToLowerInvariant();
                            pos++;
                            if (inner.TryGetValue(key, out var iv)) iv.Value = Eval(a.ParameterValue, iv.Type);
                        }
                    }
                    var stmt = Conv.Str(Eval(args[0].ParameterValue, SqlType.NVar()));
                    Vars = inner;
                    try { RunBatch(stmt); } finally { Vars = saved; }
                    break;
                }
            // Only sp_executesql and the two sp_tablecollations procedures exist here; any other
            // procedure, system ones included, gives error 2812.
            default: throw new SqlErr(2812, $"Could not find stored procedure '{pr.ProcedureReference.ProcedureReference.Name.BaseIdentifier.Value}'.");
        }
    }

    // ------------------------------------------------------------ BULK LOAD (packet type 0x07)
    public long BulkLoad(byte[] payload)
    {
        var (ti, _, keepNulls) = bulk;
        if (ti == null) throw new SqlErr(4022, "Bulk load data was expected but not sent.");
        bulk = default;
        var r = new Rd(payload);
        if (r.U8() != 0x81) throw new SqlErr(4022, "Bulk load data stream is malformed.");
        int n = r.U16();
        var wires = new List<Wire>(); var types = new List<SqlType>(); var names = new List<string>();
        for (int i = 0; i < n; i++)
        {
            r.I32(); r.U16();
            var (t, w) = TdsType.ReadTypeInfo(r, true);
            wires.Add(w); types.Add(t); names.Add(r.BVarChar());
        }
        var cols = names.Select(x => ti.Col(x) ?? throw new SqlErr(207, $"Invalid column name '{x}'.")).ToList();
        using var cmd = Db.CreateCommand();
        cmd.CommandText = "INSERT INTO " + ti.Sql() + " (" + string.Join(", ", cols.Select(c => Tr.Q(c.Name))) + ") VALUES ("
                          + string.Join(", ", cols.Select((c, i) => !keepNulls && c.Default != null ? $"ifnull(@p{i}, {c.Default})" : "@p" + i)) + ")";
        var ps = cols.Select((c, i) => cmd.Parameters.Add(new SqliteParameter("@p" + i, null))).ToList();
        long count = 0;
        Raw("SAVEPOINT bulk");
        try
        {
            while (!r.End)
            {
                var tok = r.U8();
                if (tok == 0xFD || tok == 0xFE || tok == 0xFF) break;
                if (tok != 0xD1) throw new SqlErr(4022, $"Unexpected token 0x{tok:X2} in bulk load data.");
                for (int i = 0; i < n; i++)
                {
                    var v = TdsType.ReadValue(r, wires[i], true);
                    if (v is string s && cols[i].Type?.Cat == Cat.Date) v = Conv.ParseDate(s);
                    if (v is DateTime d) v = Conv.InRange(d, cols[i].Type, types[i]);
                    ps[i].Value = Conv.ToDb(v);
                }
                cmd.ExecuteNonQuery();
                count++;
            }
            Raw("RELEASE bulk");
        }
        catch
        {
            Raw("ROLLBACK TO bulk"); Raw("RELEASE bulk");
            throw;
        }
        if (ti.Ident != null && count > 0)
            Identity = System.Convert.ToInt64(Scalar($"SELECT {Tr.Q(ti.Ident.Name)} FROM {ti.Sql()} WHERE rowid = last_insert_rowid()", null));
        RowCount = count;
        return count;
    }
}
