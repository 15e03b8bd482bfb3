// Stand-in for Microsoft SQL Server: one client session on one SQLite database file. Runs T-SQL
// batches statement by statement: control flow, variables and procedures are interpreted here,
// queries and DML are translated (Translator.cs) and run on SQLite.
using System.Globalization;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

/// <summary>
/// Runs T-SQL on a SQLite database file in place of SQL Server. Each batch is parsed with
/// ScriptDom, and variables, IF/WHILE, transactions and EXEC are carried out here one statement at
/// a time. Queries and DML are rewritten into SQLite SQL. Stored procedures are kept as source text
/// in a __procs table and are parsed again when called. A Session holds the connection, the
/// open-transaction count and the NOCOUNT, FMTONLY and NO_BROWSETABLE flags across batches.
/// Statements it has no case for raise error 50000.
/// </summary>
class SqlErr : Exception { public int Number; public SqlErr(string m, int n = 50000) : base(m) { Number = n; } }
class Var { public TType T; public object Val = DBNull.Value; }
class Ctx { public Dictionary<string, Var> V = new(StringComparer.OrdinalIgnoreCase); public List<string> Temps = new(); public bool InProc; }
enum Flow { Next, Break, Continue, Return }

/// <summary>Where results go (the TDS connection; null when running start-up scripts).</summary>
interface ISink
{
    void Result(List<Col> cols, List<object[]> rows, bool browse);
    void Done(bool inProc, ushort curCmd, long? count);
    void ProcDone();
}

class Session : IDisposable
{
    public readonly string DbName, File;
    public SqliteConnection Db;
    public ISink Out;
    public bool NoCount, FmtOnly, Browse;
    public int TranCount;
    public object LastIdentity = DBNull.Value;
    public long RowCount;
    string text = "";
    int depth;
    readonly Dictionary<string, List<Col>> colCache = new(StringComparer.OrdinalIgnoreCase);
    static readonly HashSet<string> inited = new();
    static readonly Dictionary<string, ProcedureStatementBody> procCache = new();

    public Session(string dataDir, string db)
    {
        DbName = db;
        File = Path.Combine(dataDir, db.ToLowerInvariant() + ".db");
        Open();
    }

    void Open()
    {
        Db = new SqliteConnection($"Data Source={File};Pooling=False;Default Timeout=60");
        Db.Open();
        Functions.Register(Db);
        Run("PRAGMA busy_timeout=60000");
        lock (inited)
            if (inited.Add(File))
            {
                Run("PRAGMA journal_mode=WAL");
                // The object ids in sysobjects are SQLite rowids plus 1000 for tables and views
                // and plus 100000 for procedures, not SQL Server's object ids. Its xtype is only
                // ever U, V or P.
                Run("CREATE TABLE IF NOT EXISTS __procs (name TEXT PRIMARY KEY COLLATE NOCASE, body TEXT)");
                Run("CREATE VIEW IF NOT EXISTS sysobjects AS SELECT name, rowid + 1000 AS id, CASE type WHEN 'view' THEN 'V' ELSE 'U' END AS xtype, CASE type WHEN 'view' THEN 'V' ELSE 'U' END AS type " +
                    "FROM sqlite_master WHERE type IN ('table', 'view') UNION ALL SELECT name, rowid + 100000, 'P', 'P' FROM __procs");
            }
    }

    /// <summary>sp_reset_connection: drops temp tables and session options, rolls back.</summary>
    public void Reset(bool keepTran)
    {
        NoCount = FmtOnly = Browse = false;
        if (keepTran && TranCount > 0) return;
        Db.Dispose(); TranCount = 0; Open();
    }

    public void Dispose() => Db.Dispose();

    // ---------------------------------------------------------------- SQLite helpers
    SqliteCommand Cmd(string sql, Tr tr)
    {
        var c = Db.CreateCommand();
        c.CommandText = sql;
        if (tr != null) foreach (var kv in tr.P) c.Parameters.AddWithValue(kv.Key, kv.Value ?? DBNull.Value);
        return c;
    }
    public int Run(string sql, Tr tr = null) { using var c = Cmd(sql, tr); return c.ExecuteNonQuery(); }
    object Scalar(string sql, Tr tr = null) { using var c = Cmd(sql, tr); var v = c.ExecuteScalar(); return v; }

    List<object[]> Rows(string sql, Tr tr, out int fields)
    {
        using var c = Cmd(sql, tr);
        using var r = c.ExecuteReader();
        fields = r.FieldCount;
        var rows = new List<object[]>();
        while (r.Read()) { var a = new object[r.FieldCount]; r.GetValues(a); rows.Add(a); }
        return rows;
    }

    /// <summary>
    /// Decimal values are stored as SQLite doubles, so they keep only double precision rather than
    /// SQL Server's exact decimal and money. Datetimes are stored as text.
    /// </summary>
    public static object ToDb(object v) => v switch
    {
        null => DBNull.Value,
        decimal d => (double)d,
        bool b => b ? 1L : 0L,
        DateTime d => Functions.FmtDt(d),
        Guid g => g.ToString().ToUpperInvariant(),
        int i => (long)i,
        _ => v
    };

    /// <summary>Columns of a table (temp tables first) with their declared SQL Server types.</summary>
    public List<Col> TableCols(string name)
    {
        if (colCache.TryGetValue(name, out var cols)) return cols;
        cols = new List<Col>();
        using (var c = Cmd($"PRAGMA table_info({Tr.Q(name)})", null))
        using (var r = c.ExecuteReader())
            while (r.Read())
            {
                var decl = r.GetString(2);
                bool ident = decl == "INTEGER" && r.GetInt32(5) > 0;
                cols.Add(new Col { Name = r.GetString(1), T = ident ? TType.Int : TType.Parse(decl), Table = name, BaseCol = r.GetString(1), Key = r.GetInt32(5) > 0, Ident = ident, NotNull = r.GetInt32(3) != 0 || ident });
            }
        if (cols.Count == 0) return null;
        return colCache[name] = cols;
    }

    public long? ObjectId(string name)
    {
        var v = Scalar("SELECT rowid FROM sqlite_temp_master WHERE name = @n COLLATE NOCASE UNION ALL SELECT rowid + 1000 FROM sqlite_master WHERE name = @n COLLATE NOCASE UNION ALL SELECT rowid + 100000 FROM __procs WHERE name = @n",
            new Tr(this, new Ctx()) { P = { ["@n"] = name } });
        return v == null || v is DBNull ? null : (long)v;
    }

    // ---------------------------------------------------------------- batches
    public void RunBatch(string sql, Ctx c)
    {
        var frag = new TSql160Parser(true).Parse(new StringReader(sql), out var errs);
        if (errs.Count > 0) throw new SqlErr($"{errs[0].Message} (line {errs[0].Line})", 102);
        var saved = text; text = sql; colCache.Clear();
        try
        {
            foreach (var b in ((TSqlScript)frag).Batches)
                if (Exec(b.Statements, c) == Flow.Return) break;
        }
        finally { text = saved; if (c.InProc) DropTemps(c); }
    }

    void DropTemps(Ctx c) { foreach (var t in c.Temps) Run($"DROP TABLE IF EXISTS temp.{Tr.Q(t)}"); c.Temps.Clear(); colCache.Clear(); }

    Flow Exec(IList<TSqlStatement> list, Ctx c)
    {
        foreach (var st in list) { var f = Exec(st, c); if (f != Flow.Next) return f; }
        return Flow.Next;
    }

    void Done(Ctx c, ushort cmd, long n) { RowCount = n; Out?.Done(c.InProc, cmd, NoCount ? null : n); }

    Flow Exec(TSqlStatement st, Ctx c)
    {
        if (FmtOnly && st is InsertStatement or UpdateStatement or DeleteStatement or SelectStatement { Into: not null }) return Flow.Next;
        switch (st)
        {
            case SelectStatement s: Select(s, c); break;
            case InsertStatement s: Insert(s.InsertSpecification, c); break;
            case UpdateStatement s: Update(s.UpdateSpecification, c); break;
            case DeleteStatement s: Delete(s.DeleteSpecification, c); break;
            case CreateTableStatement s: CreateTable(s, c); break;
            case DropTableStatement s:
                foreach (var o in s.Objects)
                {
                    if (!s.IsIfExists && TableCols(o.BaseIdentifier.Value) == null)
                        throw new SqlErr($"Cannot drop the table '{o.BaseIdentifier.Value}', because it does not exist or you do not have permission.", 3701);
                    Run($"DROP TABLE IF EXISTS {Tr.Q(o.BaseIdentifier.Value)}");
                }
                colCache.Clear(); break;
            // Unlike SQL Server's TRUNCATE TABLE, this does not reset an identity column's
            // counter, because SQLite keeps AUTOINCREMENT values after a DELETE.
            case TruncateTableStatement s: Run($"DELETE FROM {Tr.Q(s.TableName.BaseIdentifier.Value)}"); break;
            case AlterTableAddTableElementStatement s:
                foreach (var cd in s.Definition.ColumnDefinitions)
                    Run($"ALTER TABLE {Tr.Q(s.SchemaObjectName.BaseIdentifier.Value)} ADD COLUMN {ColumnDef(cd, c, false, false)}");
                colCache.Clear(); break;
            case CreateIndexStatement s:
                {
                    var tn = s.OnName.BaseIdentifier.Value;
                    // SQLite index names are shared across the whole database, whereas SQL
                    // Server's are per table, so the table name is prefixed. An existing index is
                    // skipped instead of raising an error.
                    Run($"CREATE {(s.Unique ? "UNIQUE " : "")}INDEX IF NOT EXISTS {Tr.Q(tn + "_" + s.Name.Value)} ON {Tr.Q(tn)} ({string.Join(", ", s.Columns.Select(x => Tr.Q(x.Column.MultiPartIdentifier.Identifiers[^1].Value)))})");
                    break;
                }
            case CreateViewStatement s:
                {
                    var q = new Tr(this, c).Query(s.SelectStatement.QueryExpression);
                    Run($"CREATE VIEW {Tr.Q(s.SchemaObjectName.BaseIdentifier.Value)} AS {q.Sql}"); colCache.Clear(); break;
                }
            // A missing view is skipped here, whereas SQL Server's DROP VIEW without IF EXISTS
            // raises an error.
            case DropViewStatement s: foreach (var o in s.Objects) Run($"DROP VIEW IF EXISTS {Tr.Q(o.BaseIdentifier.Value)}"); break;
            case ProcedureStatementBody s:
                Run("INSERT OR REPLACE INTO __procs (name, body) VALUES (@n, @b)", new Tr(this, c)
                { P = { ["@n"] = s.ProcedureReference.Name.BaseIdentifier.Value, ["@b"] = text.Substring(s.StartOffset, s.FragmentLength) } });
                break;
            // Dropping a procedure that does not exist does nothing here, whereas SQL Server
            // raises an error.
            case DropProcedureStatement s: foreach (var o in s.Objects) Run("DELETE FROM __procs WHERE name = @n", new Tr(this, c) { P = { ["@n"] = o.BaseIdentifier.Value } }); break;
            case ExecuteStatement s: Execute(s.ExecuteSpecification, c); break;
            case DeclareVariableStatement s:
                foreach (var d in s.Declarations)
                {
                    var v = c.V[d.VariableName.Value] = new Var { T = TType.From(d.DataType) };
                    if (d.Value != null) v.Val = Functions.Coerce(Eval(d.Value, c), v.T);
                }
                break;
            case SetVariableStatement s:
                {
                    if (!c.V.TryGetValue(s.Variable.Name, out var v)) throw new SqlErr($"Must declare the scalar variable \"{s.Variable.Name}\".", 137);
                    var val = Eval(s.Expression, c);
                    if (s.AssignmentKind == AssignmentKind.AddEquals)
                        val = v.T.IsStr ? (object)(Functions.Str(v.Val) + Functions.Str(val)) : Functions.Num(v.Val) + Functions.Num(val);
                    else if (s.AssignmentKind == AssignmentKind.SubtractEquals) val = Functions.Num(v.Val) - Functions.Num(val);
                    v.Val = Functions.Coerce(val, v.T);
                    break;
                }
            case IfStatement s:
                if (Cond(s.Predicate, c)) return Exec(s.ThenStatement, c);
                if (s.ElseStatement != null) return Exec(s.ElseStatement, c);
                break;
            case WhileStatement s:
                for (int guard = 0; Cond(s.Predicate, c); guard++)
                {
                    // SQL Server has no such limit. Here, more than ten million passes raise error
                    // 50000.
                    if (guard > 10_000_000) throw new SqlErr("WHILE loop limit reached");
                    var f = Exec(s.Statement, c);
                    if (f == Flow.Break) break;
                    if (f == Flow.Return) return f;
                }
                break;
            case BeginEndBlockStatement s: return Exec(s.StatementList.Statements, c);
            case BreakStatement: return Flow.Break;
            case ContinueStatement: return Flow.Continue;
            case ReturnStatement: return Flow.Return;
            case PredicateSetStatement s:
                if (s.Options.HasFlag(SetOptions.NoCount)) NoCount = s.IsOn;
                if (s.Options.HasFlag(SetOptions.FmtOnly)) FmtOnly = s.IsOn;
                if (s.Options.HasFlag(SetOptions.NoBrowsetable)) Browse = s.IsOn;
                break;
            case BeginTransactionStatement: Begin(); break;
            case CommitTransactionStatement: Commit(); break;
            case RollbackTransactionStatement: Rollback(); break;
            // These are accepted and ignored. PRINT sends no message, USE does not change
            // database, and SET IDENTITY_INSERT, ROWCOUNT, TEXTSIZE and the isolation level have
            // no effect.
            case PrintStatement or UseStatement or SetIdentityInsertStatement or SetTransactionIsolationLevelStatement
                or SetCommandStatement or SetOnOffStatement or SetRowCountStatement or SetErrorLevelStatement or SetTextSizeStatement:
                break;
            default: throw new SqlErr("Statement not supported by the SQLite stand-in: " + st.GetType().Name);
        }
        return Flow.Next;
    }

    public void Begin() { if (TranCount++ == 0) Run("BEGIN IMMEDIATE"); }
    public void Commit() { if (TranCount > 0 && --TranCount == 0) Run("COMMIT"); }
    /// <summary>
    /// COMMIT or ROLLBACK with no open transaction does nothing here, whereas SQL Server raises an
    /// error.
    /// </summary>
    public void Rollback() { if (TranCount > 0) { TranCount = 0; Run("ROLLBACK"); } }

    object Eval(ScalarExpression e, Ctx c) { var tr = new Tr(this, c); return Scalar("SELECT " + tr.X(e), tr); }
    bool Cond(BooleanExpression b, Ctx c) { var tr = new Tr(this, c); return Scalar($"SELECT CASE WHEN {tr.B(b)} THEN 1 ELSE 0 END", tr) is long l && l == 1; }

    // ---------------------------------------------------------------- SELECT
    void Select(SelectStatement s, Ctx c)
    {
        var tr = new Tr(this, c);
        var q = tr.Query(s.QueryExpression);
        if (s.Into != null)
        {
            var name = s.Into.BaseIdentifier.Value; bool temp = name.StartsWith('#');
            bool identCopied = false;
            var defs = q.Cols.Select(col =>
            {
                if (col.Ident && q.SingleTable && !identCopied) { identCopied = true; return Tr.Q(col.Name) + " INTEGER PRIMARY KEY AUTOINCREMENT"; }
                return Tr.Q(col.Name) + (col.T == null ? "" : " " + col.T.Decl + (col.T.IsStr ? " COLLATE NOCASE" : ""));
            });
            Run($"CREATE {(temp ? "TEMP " : "")}TABLE {Tr.Q(name)} ({string.Join(", ", defs)})");
            colCache.Clear();
            if (temp && c.InProc) c.Temps.Add(name);
            Done(c, 0xC3, Run($"INSERT INTO {Tr.Q(name)} {q.Sql}", tr));
            return;
        }
        var rows = Rows(q.Sql, tr, out int fields);
        if (q.Cols.Any(x => x.Assign != null))
        {
            foreach (var row in rows)
                for (int i = 0; i < q.Cols.Count; i++) if (q.Cols[i].Assign is string vn) c.V[vn].Val = Functions.Coerce(row[i], c.V[vn].T);
            RowCount = rows.Count;
            return;
        }
        var cols = q.Cols;
        if (cols.Count != fields) cols = Enumerable.Range(0, fields).Select(i => new Col { Name = "" }).ToList();
        for (int i = 0; i < cols.Count; i++) if (cols[i].T == null) cols[i].T = Functions.Guess(rows, i);
        if (FmtOnly) rows.Clear();
        Out?.Result(cols, rows, Browse);
        Done(c, 0xC1, rows.Count);
    }

    // ---------------------------------------------------------------- INSERT / UPDATE / DELETE
    static string TargetName(TableReference t) => t is NamedTableReference n ? n.SchemaObject.BaseIdentifier.Value : throw new SqlErr("Unsupported DML target");

    List<Col> Table(string name) => TableCols(name) ?? throw new SqlErr($"Invalid object name '{name}'.", 208);

    static Col Column(List<Col> cols, string name) => cols.Find(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase)) ?? throw new SqlErr($"Invalid column name '{name}'.", 207);

    void Insert(InsertSpecification ins, Ctx c)
    {
        var name = TargetName(ins.Target); var cols = Table(name); var tr = new Tr(this, c);
        var target = ins.Columns.Count > 0 ? ins.Columns.Select(x => Column(cols, x.MultiPartIdentifier.Identifiers[^1].Value)).ToList() : cols.Where(x => !x.Ident).ToList();
        string src;
        switch (ins.InsertSource)
        {
            case ValuesInsertSource v when v.IsDefaultValues: src = "DEFAULT VALUES"; target.Clear(); break;
            case ValuesInsertSource v:
                src = "VALUES " + string.Join(", ", v.RowValues.Select(rv =>
                {
                    if (rv.ColumnValues.Count != target.Count) throw new SqlErr("There are fewer columns in the INSERT statement than values specified in the VALUES clause, or the reverse.", 110);
                    // The DEFAULT keyword inserts NULL here, not the column's default as SQL
                    // Server does.
                    return "(" + string.Join(", ", rv.ColumnValues.Select((e, i) => e is DefaultLiteral ? "NULL" : tr.Value(e, target[i].T))) + ")";
                }));
                break;
            case SelectInsertSource s: src = tr.Query(s.Select).Sql; break;
            case ExecuteInsertSource ex:
                {
                    var sink = new Capture(); var saved = Out; Out = sink;
                    try { Execute(ex.Execute, c); } finally { Out = saved; }
                    tr = new Tr(this, c);
                    var vals = sink.Rows.Select(r => "(" + string.Join(", ", r.Select(x => AddP(tr, x))) + ")").ToList();
                    if (vals.Count == 0) { Done(c, 0xC3, 0); return; }
                    src = "VALUES " + string.Join(", ", vals);
                    break;
                }
            default: throw new SqlErr("Unsupported INSERT source");
        }
        var cl = target.Count > 0 ? " (" + string.Join(", ", target.Select(x => Tr.Q(x.Name))) + ")" : "";
        int n = Run($"INSERT INTO {Tr.Q(name)}{cl} {src}", tr);
        if (cols.Any(x => x.Ident)) LastIdentity = Scalar("SELECT last_insert_rowid()");
        Done(c, 0xC3, n);
    }

    static string AddP(Tr tr, object v) { var n = "@r" + tr.P.Count; tr.P[n] = v; return n; }

    /// <summary>Finds the FROM-clause instance of the UPDATE/DELETE target (by alias or by table name).</summary>
    static NamedTableReference Instance(FromClause from, string target)
    {
        var all = new List<NamedTableReference>();
        void Walk(TableReference t)
        {
            if (t is NamedTableReference n) all.Add(n);
            else if (t is JoinTableReference j) { Walk(j.FirstTableReference); Walk(j.SecondTableReference); }
            else if (t is JoinParenthesisTableReference p) Walk(p.Join);
        }
        foreach (var t in from.TableReferences) Walk(t);
        bool Eq(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        return all.Find(n => Eq(n.Alias?.Value, target)) ?? all.Find(n => n.Alias == null && Eq(n.SchemaObject.BaseIdentifier.Value, target))
            ?? (all.Count(n => Eq(n.SchemaObject.BaseIdentifier.Value, target)) == 1 ? all.Find(n => Eq(n.SchemaObject.BaseIdentifier.Value, target)) : null);
    }

    void Update(UpdateSpecification u, Ctx c)
    {
        var tname = TargetName(u.Target); var tr = new Tr(this, c);
        string real = tname, from = "", alias = "", join = null;
        var inst = u.FromClause != null ? Instance(u.FromClause, tname) : null;
        if (inst != null)
        {
            real = inst.SchemaObject.BaseIdentifier.Value; alias = " AS \"__u\"";
            join = $"\"__u\".rowid = {Tr.Q(inst.Alias?.Value ?? real)}.rowid";
        }
        var cols = Table(real);
        if (inst == null) tr.AddSource(tname, real, cols);
        if (u.FromClause != null) from = " FROM " + string.Join(", ", u.FromClause.TableReferences.Select(tr.TableRef));
        var sets = new List<string>();
        foreach (var sc in u.SetClauses)
        {
            if (sc is not AssignmentSetClause a || a.Column == null) throw new SqlErr("Unsupported SET clause in UPDATE");
            var col = Column(cols, a.Column.MultiPartIdentifier.Identifiers[^1].Value);
            var v = tr.Value(a.NewValue, col.T);
            if (a.AssignmentKind == AssignmentKind.AddEquals) v = $"{Tr.Q(col.Name)} + {v}";
            else if (a.AssignmentKind == AssignmentKind.SubtractEquals) v = $"{Tr.Q(col.Name)} - {v}";
            sets.Add($"{Tr.Q(col.Name)} = {v}");
        }
        var where = u.WhereClause != null ? tr.B(u.WhereClause.SearchCondition) : null;
        if (join != null) where = where == null ? join : $"{join} AND {where}";
        Done(c, 0xC5, Run($"UPDATE {Tr.Q(real)}{alias} SET {string.Join(", ", sets)}{from}{(where != null ? " WHERE " + where : "")}", tr));
    }

    void Delete(DeleteSpecification d, Ctx c)
    {
        var tname = TargetName(d.Target); var tr = new Tr(this, c);
        var inst = d.FromClause != null ? Instance(d.FromClause, tname) : null;
        string sql;
        if (inst == null)
        {
            tr.AddSource(tname, tname, Table(tname));
            var from = d.FromClause != null ? " FROM " + string.Join(", ", d.FromClause.TableReferences.Select(tr.TableRef)) : null;
            var where = d.WhereClause != null ? tr.B(d.WhereClause.SearchCondition) : null;
            sql = from == null ? $"DELETE FROM {Tr.Q(tname)}{(where != null ? " WHERE " + where : "")}"
                : $"DELETE FROM {Tr.Q(tname)} WHERE rowid IN (SELECT {Tr.Q(tname)}.rowid{from}{(where != null ? " WHERE " + where : "")})";
        }
        else
        {
            var real = inst.SchemaObject.BaseIdentifier.Value;
            var from = string.Join(", ", d.FromClause.TableReferences.Select(tr.TableRef));
            var where = d.WhereClause != null ? " WHERE " + tr.B(d.WhereClause.SearchCondition) : "";
            sql = $"DELETE FROM {Tr.Q(real)} WHERE rowid IN (SELECT {Tr.Q(inst.Alias?.Value ?? real)}.rowid FROM {from}{where})";
        }
        Done(c, 0xC4, Run(sql, tr));
    }

    // ---------------------------------------------------------------- CREATE TABLE
    string ColumnDef(ColumnDefinition cd, Ctx c, bool pk, bool identity)
    {
        var name = Tr.Q(cd.ColumnIdentifier.Value);
        if (identity) return name + " INTEGER PRIMARY KEY AUTOINCREMENT";
        if (cd.ComputedColumnExpression != null) throw new SqlErr("Computed columns are not supported");
        var t = TType.From(cd.DataType);
        var s = name + " " + t.Decl;
        if (cd.Constraints.Any(x => x is NullableConstraintDefinition { Nullable: false })) s += " NOT NULL";
        if (pk) s += " PRIMARY KEY";
        else if (cd.Constraints.Any(x => x is UniqueConstraintDefinition { IsPrimaryKey: false })) s += " UNIQUE";
        // SQLite's NOCASE folds only ASCII letters, so non-ASCII text compares case-sensitively,
        // unlike SQL Server's case-insensitive collations.
        if (t.IsStr) s += " COLLATE NOCASE";
        if (cd.DefaultConstraint != null) s += " DEFAULT " + Default(cd.DefaultConstraint.Expression, c, t);
        return s;
    }

    string Default(ScalarExpression e, Ctx c, TType t)
    {
        var tr = new Tr(this, c);
        var v = t.IsDate && e is StringLiteral ? tr.Value(e, t) : tr.X(e);
        if (tr.P.Count > 0) throw new SqlErr("Unsupported DEFAULT expression");
        return "(" + v + ")";
    }

    void CreateTable(CreateTableStatement s, Ctx c)
    {
        var name = s.SchemaObjectName.BaseIdentifier.Value; bool temp = name.StartsWith('#');
        var def = s.Definition;
        var ident = def.ColumnDefinitions.FirstOrDefault(x => x.IdentityOptions != null);
        var pkCol = def.ColumnDefinitions.FirstOrDefault(x => x.Constraints.Any(k => k is UniqueConstraintDefinition { IsPrimaryKey: true }));
        var parts = new List<string>();
        foreach (var cd in def.ColumnDefinitions)
        {
            var tdef = def.TableConstraints.OfType<DefaultConstraintDefinition>().FirstOrDefault(x => x.Column?.Value.Equals(cd.ColumnIdentifier.Value, StringComparison.OrdinalIgnoreCase) == true);
            if (tdef != null && cd.DefaultConstraint == null) cd.DefaultConstraint = tdef;
            parts.Add(ColumnDef(cd, c, cd == pkCol && ident == null, cd == ident));
        }
        foreach (var k in def.TableConstraints.OfType<UniqueConstraintDefinition>())
        {
            var kc = k.Columns.Select(x => x.Column.MultiPartIdentifier.Identifiers[^1].Value).ToList();
            if (ident != null && kc.Count == 1 && kc[0].Equals(ident.ColumnIdentifier.Value, StringComparison.OrdinalIgnoreCase)) continue;
            parts.Add((k.IsPrimaryKey && ident == null ? "PRIMARY KEY" : "UNIQUE") + " (" + string.Join(", ", kc.Select(Tr.Q)) + ")");
        }
        Run($"CREATE {(temp ? "TEMP " : "")}TABLE {Tr.Q(name)} ({string.Join(", ", parts)})");
        colCache.Clear();
        if (temp && c.InProc) c.Temps.Add(name);
    }

    // ---------------------------------------------------------------- EXEC and procedures
    void Execute(ExecuteSpecification spec, Ctx c)
    {
        switch (spec.ExecutableEntity)
        {
            case ExecutableProcedureReference pr:
                {
                    var name = pr.ProcedureReference.ProcedureReference.Name.BaseIdentifier.Value;
                    var args = pr.Parameters.Select(p => (name: p.Variable?.Name, val: Eval(p.ParameterValue, c), outVar: p.IsOutput ? (p.ParameterValue as VariableReference)?.Name : null)).ToList();
                    if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                    {
                        var ctx = new Ctx { InProc = true };
                        var decl = args.Count > 1 ? Functions.Str(args[1].val) : "";
                        var names = System.Text.RegularExpressions.Regex.Matches(decl, @"(@\w+)\s+([\w]+(?:\s*\([^)]*\))?)").Select(m => (m.Groups[1].Value, TType.Parse(m.Groups[2].Value))).ToList();
                        for (int i = 2; i < args.Count; i++)
                        {
                            var (n, t) = args[i].name != null ? names.Find(x => x.Item1.Equals(args[i].name, StringComparison.OrdinalIgnoreCase)) : names[i - 2];
                            ctx.V[n ?? args[i].name] = new Var { T = t, Val = Functions.Coerce(args[i].val, t) };
                        }
                        RunBatch(Functions.Str(args[0].val), ctx);
                        Out?.ProcDone();
                        return;
                    }
                    var outs = RunProc(name, args.Select(a => (a.name, a.val)).ToList(), c);
                    foreach (var a in args.Where(a => a.outVar != null && a.name != null)) c.V[a.outVar].Val = outs[a.name];
                    // The status from EXEC @rc = proc is always 0 here. A procedure's RETURN value
                    // is not passed back as it is in SQL Server.
                    if (spec.Variable != null) c.V[spec.Variable.Name].Val = 0L;
                    return;
                }
            case ExecutableStringList sl:
                RunBatch(string.Concat(sl.Strings.Select(x => Functions.Str(Eval(x, c)))), new Ctx { InProc = true });
                Out?.ProcDone();
                return;
        }
        throw new SqlErr("Unsupported EXEC");
    }

    /// <summary>Runs a stored procedure; args are positional (name null) or named ("@p"). Returns the final parameter values.</summary>
    public Dictionary<string, object> RunProc(string name, List<(string name, object val)> args, Ctx caller)
    {
        var body = Scalar("SELECT body FROM __procs WHERE name = @n", new Tr(this, caller) { P = { ["@n"] = name } }) as string
            ?? throw new SqlErr($"Could not find stored procedure '{name}'.", 2812);
        ProcedureStatementBody proc;
        lock (procCache)
            if (!procCache.TryGetValue(body, out proc))
            {
                var frag = new TSql160Parser(true).Parse(new StringReader(body), out var errs);
                if (errs.Count > 0) throw new SqlErr($"Procedure {name}: {errs[0].Message}", 102);
                procCache[body] = proc = ((TSqlScript)frag).Batches[0].Statements.OfType<ProcedureStatementBody>().First();
            }
        if (depth >= 32) throw new SqlErr("Maximum stored procedure nesting level exceeded (limit 32).", 217);
        var c = new Ctx { InProc = true };
        int pos = 0;
        foreach (var p in proc.Parameters)
        {
            var pn = p.VariableName.Value; var t = TType.From(p.DataType);
            int ai = args.FindIndex(a => a.name != null && a.name.Equals(pn, StringComparison.OrdinalIgnoreCase));
            if (ai < 0 && pos < args.Count && args[pos].name == null) ai = pos++;
            object v = ai >= 0 ? args[ai].val : p.Value != null ? Eval(p.Value, c) : DBNull.Value;
            c.V[pn] = new Var { T = t, Val = Functions.Coerce(v, t) };
        }
        var saved = text; text = body; depth++;
        try { Exec(proc.StatementList?.Statements ?? new List<TSqlStatement>(), c); }
        finally { text = saved; depth--; DropTemps(c); }
        Out?.ProcDone();
        return c.V.ToDictionary(kv => kv.Key, kv => kv.Value.Val, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>Collects result rows (INSERT ... EXEC).</summary>
    class Capture : ISink
    {
        public List<object[]> Rows = new();
        public void Result(List<Col> cols, List<object[]> rows, bool browse) => Rows.AddRange(rows);
        public void Done(bool inProc, ushort curCmd, long? count) { }
        public void ProcDone() { }
    }
}
