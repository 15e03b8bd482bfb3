// Stand-in for Microsoft SQL Server: translation of T-SQL expressions and queries (ScriptDom syntax
// trees) into SQLite SQL, with the SQL Server type of every expression inferred along the way.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;

/// <summary>A SQL Server data type: base name plus length (chars, -1 = max) or precision/scale.</summary>
class TType
{
    public string N; public int Len, P, S;
    public bool IsStr => N is "nvarchar" or "varchar" or "nchar" or "char" or "text" or "ntext" or "uniqueidentifier" or "xml";
    public bool IsInt => N is "int" or "bigint" or "smallint" or "tinyint" or "bit";
    public bool IsDec => N is "decimal" or "numeric" or "money" or "smallmoney";
    public bool IsFloat => N is "float" or "real";
    public bool IsDate => N is "datetime" or "smalldatetime" or "date" or "datetime2" or "datetimeoffset" or "time";
    public bool IsBin => N is "varbinary" or "binary" or "image";
    public bool IsMax => Len == -1 || N is "text" or "ntext" or "image" or "xml";
    public string Decl => IsDec ? $"{N}({P},{S})" : (IsStr || IsBin) && Len != 0 && !(N is "text" or "ntext" or "image" or "uniqueidentifier" or "xml") ? $"{N}({Len})" : N;
    int Rank => IsDate ? 9 : IsFloat ? 8 : IsDec ? 7 : N == "bigint" ? 6 : N == "int" ? 5 : IsInt ? 4 : 1;

    public static TType Int => Make("int"); public static TType Str(int len = 4000) => Make("nvarchar", len);
    public static TType Dec(int p, int s) => new TType { N = "decimal", P = Math.Min(p, 38), S = Math.Min(s, Math.Min(p, 38)) };

    public static TType Make(string n, int len = 0, int p = 0, int s = 0)
    {
        n = n.ToLowerInvariant();
        switch (n)
        {
            case "sysname": n = "nvarchar"; len = 128; break;
            case "integer": n = "int"; break;
            case "double": n = "float"; break;
            case "timestamp": case "rowversion": n = "varbinary"; len = 8; break;
            case "money": p = 19; s = 4; break;
            case "smallmoney": p = 10; s = 4; break;
            case "decimal": case "numeric": if (p == 0) p = 18; break;
        }
        return new TType { N = n, Len = len, P = p, S = s };
    }

    /// <summary>Parses a declared type as stored in SQLite ("decimal(18,4)", "nvarchar(50)"); INTEGER is an identity column.</summary>
    public static TType Parse(string decl)
    {
        var m = Regex.Match(decl ?? "", @"^\s*(\w+)\s*(?:\(\s*(-?\w+)\s*(?:,\s*(\d+)\s*)?\))?");
        if (!m.Success) return null;
        string n = m.Groups[1].Value.ToLowerInvariant(), a = m.Groups[2].Value, b = m.Groups[3].Value;
        if (n is "real" && decl == "REAL") return Make("float");
        if (n is "text" && decl == "TEXT" || n == "num") return n == "num" ? Dec(38, 6) : Str();
        var t = Make(n);
        if (a != "" && (t.IsDec)) { t.P = int.Parse(a); t.S = b == "" ? 0 : int.Parse(b); }
        else if (a != "") t.Len = a.Equals("max", StringComparison.OrdinalIgnoreCase) ? -1 : int.Parse(a); // max is stored as (-1)
        return t;
    }

    public static TType From(DataTypeReference d)
    {
        var ps = (d as ParameterizedDataTypeReference)?.Parameters.Select(x => x.Value).ToList() ?? new List<string>();
        string n = d is SqlDataTypeReference s ? s.SqlDataTypeOption.ToString() : d.Name.BaseIdentifier.Value;
        var t = Make(n);
        if (t.IsDec && ps.Count > 0 && t.N is "decimal" or "numeric") { t.P = int.Parse(ps[0]); t.S = ps.Count > 1 ? int.Parse(ps[1]) : 0; }
        else if ((t.IsStr || t.IsBin) && ps.Count > 0) t.Len = ps[0].Equals("max", StringComparison.OrdinalIgnoreCase) ? -1 : int.Parse(ps[0]);
        return t;
    }

    /// <summary>The type of higher precedence of two (SQL Server's rules, simplified); null stands for unknown.</summary>
    public static TType Higher(TType a, TType b)
    {
        if (a == null || b == null) return a ?? b;
        if (a.IsDec && b.IsDec) return Dec(Math.Max(a.P, b.P), Math.Max(a.S, b.S));
        if (a.IsStr && b.IsStr) return Str(Math.Max(a.Len, b.Len) <= 0 ? 4000 : Math.Max(a.Len, b.Len));
        return a.Rank >= b.Rank ? a : b;
    }
}

/// <summary>A result or table column with what the client needs for browse-mode metadata.</summary>
class Col
{
    public string Name; public TType T; public string Table, BaseCol; public bool Key, Ident, NotNull;
    public string Assign; // SELECT @var = expr
    public Col Copy(string name) => new Col { Name = name, T = T, Table = Table, BaseCol = BaseCol, Key = Key, Ident = Ident, NotNull = NotNull };
}

class Src { public string Name, Table; public List<Col> Cols; }
class Scope { public List<Src> S = new(); public Scope Up; }
class Query { public string Sql; public List<Col> Cols; public bool SingleTable; }

/// <summary>Translates one statement's expressions. Variables become SQLite parameters collected in P.</summary>
class Tr
{
    readonly Session S; readonly Ctx C; Scope sc = new();
    public readonly Dictionary<string, object> P = new();
    public Tr(Session s, Ctx c) { S = s; C = c; }

    public static string Q(string id) => "\"" + id.Replace("\"", "\"\"") + "\"";
    public static string Lit(string s) => "'" + s.Replace("'", "''") + "'";
    static bool Eq(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    string Param(object v) { var n = "@p" + P.Count; P[n] = Session.ToDb(v); return n; }

    public void AddSource(string name, string table, List<Col> cols) => sc.S.Add(new Src { Name = name, Table = table, Cols = cols });

    Col Resolve(IList<Identifier> ids, out string qual)
    {
        string col = ids[^1].Value, q = ids.Count >= 2 ? ids[^2].Value : null;
        for (var s = sc; s != null; s = s.Up)
            foreach (var src in s.S)
                if (q == null || Eq(src.Name, q))
                {
                    var c = src.Cols.Find(x => Eq(x.Name, col));
                    if (c != null) { qual = src.Name; return c; }
                }
        qual = q; return null;
    }

    // ---------------------------------------------------------------- scalar expressions
    public string X(ScalarExpression e) => X(e, out _);

    public string X(ScalarExpression e, out TType t)
    {
        t = null;
        switch (e)
        {
            case ColumnReferenceExpression c:
                if (c.ColumnType == ColumnType.Wildcard) return "*";
                var ids = c.MultiPartIdentifier.Identifiers;
                var col = Resolve(ids, out var qual);
                t = col?.T;
                return (qual != null ? Q(qual) + "." : "") + Q(ids[^1].Value);
            case IntegerLiteral i:
                // An integer literal above the int range is typed bigint in this stub, whereas SQL
                // Server types such a constant as numeric (2147483648 becomes numeric(10,0)).
                t = long.TryParse(i.Value, out var l) && l <= int.MaxValue ? TType.Int : TType.Make("bigint");
                return i.Value;
            case NumericLiteral n:
                { int dot = n.Value.IndexOf('.'); int sc2 = dot < 0 ? 0 : n.Value.Length - dot - 1; t = TType.Dec(Math.Max(n.Value.Length - 1, sc2 + 1), sc2); return n.Value; }
            case RealLiteral r: t = TType.Make("float"); return r.Value;
            case MoneyLiteral m: t = TType.Make("money"); return m.Value.TrimStart('$');
            case StringLiteral s: t = TType.Str(Math.Max(s.Value.Length, 1)); return Lit(s.Value);
            case NullLiteral: return "NULL";
            case BinaryLiteral b: t = TType.Make("varbinary", 8000); return "X'" + b.Value[2..] + "'";
            case VariableReference v:
                if (!C.V.TryGetValue(v.Name, out var var)) throw new SqlErr($"Must declare the scalar variable \"{v.Name}\".", 137);
                t = var.T; return Param(var.Val);
            case GlobalVariableExpression g:
                switch (g.Name.ToLowerInvariant())
                {
                    case "@@identity": t = TType.Dec(38, 0); return Param(S.LastIdentity);
                    case "@@rowcount": t = TType.Int; return Param(S.RowCount);
                    case "@@trancount": t = TType.Int; return Param(S.TranCount);
                    // @@ERROR is the constant 0 in this stub, while SQL Server gives the error
                    // number of the last statement run.
                    case "@@error": t = TType.Int; return "0";
                    // @@SPID is fixed at 51 in this stub, whereas SQL Server returns the session
                    // ID of the current connection.
                    case "@@spid": t = TType.Int; return "51";
                    case "@@version": t = TType.Str(); return Lit("Microsoft SQL Server (SQLite stand-in)");
                }
                throw new SqlErr("Unsupported global variable " + g.Name);
            case ParenthesisExpression p: return "(" + X(p.Expression, out t) + ")";
            case UnaryExpression u:
                { var a = X(u.Expression, out t); return u.UnaryExpressionType switch { UnaryExpressionType.Negative => "(-" + a + ")", UnaryExpressionType.BitwiseNot => "(~" + a + ")", _ => a }; }
            case BinaryExpression b: return Binary(b, out t);
            case FunctionCall f: return Func(f, out t);
            case LeftFunctionCall lf: t = TType.Str(); return $"substr({X(lf.Parameters[0])}, 1, {X(lf.Parameters[1])})";
            case RightFunctionCall rf:
                { t = TType.Str(); var a = X(rf.Parameters[0]); return $"substr({a}, max(length({a}) - ({X(rf.Parameters[1])}) + 1, 1))"; }
            case CastCall cc: return Convert(cc.DataType, cc.Parameter, null, out t);
            case ConvertCall cv: return Convert(cv.DataType, cv.Parameter, cv.Style, out t);
            case TryCastCall tc: return Convert(tc.DataType, tc.Parameter, null, out t);
            case TryConvertCall tv: return Convert(tv.DataType, tv.Parameter, tv.Style, out t);
            case CoalesceExpression co:
                {
                    var parts = new List<string>();
                    foreach (var x in co.Expressions) { parts.Add(X(x, out var xt)); t = TType.Higher(t, xt); }
                    return "coalesce(" + string.Join(", ", parts) + ")";
                }
            case NullIfExpression ni: return $"nullif({X(ni.FirstExpression, out t)}, {X(ni.SecondExpression)})";
            case IIfCall ii:
                { var a = X(ii.ThenExpression, out var at); var b = X(ii.ElseExpression, out var bt); t = TType.Higher(at, bt); return $"(CASE WHEN {B(ii.Predicate)} THEN {a} ELSE {b} END)"; }
            case SearchedCaseExpression sc1:
                {
                    var s = "(CASE";
                    foreach (var w in sc1.WhenClauses) { s += $" WHEN {B(w.WhenExpression)} THEN {X(w.ThenExpression, out var wt)}"; t = TType.Higher(t, wt); }
                    if (sc1.ElseExpression != null) { s += " ELSE " + X(sc1.ElseExpression, out var et); t = TType.Higher(t, et); }
                    return s + " END)";
                }
            case SimpleCaseExpression sc2:
                {
                    var s = "(CASE " + X(sc2.InputExpression, out var it) + (it?.IsStr == true ? " COLLATE NOCASE" : "");
                    foreach (var w in sc2.WhenClauses) { s += $" WHEN {X(w.WhenExpression)} THEN {X(w.ThenExpression, out var wt)}"; t = TType.Higher(t, wt); }
                    if (sc2.ElseExpression != null) { s += " ELSE " + X(sc2.ElseExpression, out var et); t = TType.Higher(t, et); }
                    return s + " END)";
                }
            case ScalarSubquery sq:
                { var q = Sub(sq.QueryExpression); t = q.Cols.Count > 0 ? q.Cols[0].T : null; return "(" + q.Sql + ")"; }
            case ParameterlessCall pc:
                if (pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp) { t = TType.Make("datetime"); return Now(); }
                // Every parameterless call other than CURRENT_TIMESTAMP, such as CURRENT_USER or
                // SYSTEM_USER, yields the fixed text 'dbo' here, whereas SQL Server returns the
                // current user or login name.
                t = TType.Str(128); return "'dbo'";
        }
        throw new SqlErr("Unsupported expression: " + e.GetType().Name);
    }

    string Now() => "tsql_getdate()";

    string Binary(BinaryExpression b, out TType t)
    {
        var l = X(b.FirstExpression, out var lt); var r = X(b.SecondExpression, out var rt);
        bool ls = lt?.IsStr == true, rs = rt?.IsStr == true;
        switch (b.BinaryExpressionType)
        {
            case BinaryExpressionType.Add:
                if (ls && (rs || rt == null) || rs && lt == null) { t = TType.Str(); return $"({l} || {r})"; }
                if (lt?.IsDate == true && rt?.IsDate != true) { t = lt; return $"tsql_dateadd('day', {r}, {l})"; }
                t = Arith(lt, rt, '+'); return $"({l} + {r})";
            case BinaryExpressionType.Subtract:
                if (lt?.IsDate == true && rt?.IsDate != true) { t = lt; return $"tsql_dateadd('day', -({r}), {l})"; }
                t = Arith(lt, rt, '-'); return $"({l} - {r})";
            case BinaryExpressionType.Multiply: t = Arith(lt, rt, '*'); return $"({l} * {r})";
            case BinaryExpressionType.Divide:
                t = Arith(lt, rt, '/');
                // Division with any non-integer operand is done in floating point through a cast
                // to REAL, so decimal and money quotients can differ from SQL Server, which
                // divides those types as exact decimals.
                return lt?.IsInt == true && rt?.IsInt == true ? $"({l} / {r})" : $"(CAST({l} AS REAL) / {r})";
            case BinaryExpressionType.Modulo: t = Arith(lt, rt, '%'); return $"({l} % {r})";
            case BinaryExpressionType.BitwiseAnd: t = lt ?? rt; return $"({l} & {r})";
            case BinaryExpressionType.BitwiseOr: t = lt ?? rt; return $"({l} | {r})";
            default: t = lt ?? rt; return $"(({l} | {r}) - ({l} & {r}))";
        }
    }

    static TType Arith(TType a, TType b, char op)
    {
        if (a?.IsStr == true && b?.IsStr != true) a = null;
        if (b?.IsStr == true && a?.IsStr != true) b = null;
        if (a == null || b == null) return a ?? b;
        if (a.IsFloat || b.IsFloat) return TType.Make("float");
        if (a.IsDec || b.IsDec)
        {
            int s1 = a.IsDec ? a.S : 0, s2 = b.IsDec ? b.S : 0;
            // Decimal result types are simplified: precision is always 38, division gets scale
            // max(6, s1) and multiplication a scale capped at 12, whereas SQL Server derives both
            // precision and scale from both operands, such as division scale max(6, s1 + p2 + 1).
            return op switch { '*' => TType.Dec(38, Math.Min(s1 + s2, 12)), '/' => TType.Dec(38, Math.Max(6, s1)), _ => TType.Dec(38, Math.Max(s1, s2)) };
        }
        var h = TType.Higher(a, b);
        return h.N == "bit" || h.N == "tinyint" || h.N == "smallint" ? TType.Int : h;
    }

    static string Part(ScalarExpression e) => (e switch
    {
        IdentifierLiteral i => i.Value,
        ColumnReferenceExpression c => c.MultiPartIdentifier.Identifiers[^1].Value,
        StringLiteral s => s.Value,
        _ => throw new SqlErr("Invalid date part")
    }).ToLowerInvariant();

    string Func(FunctionCall f, out TType t)
    {
        var name = f.FunctionName.Value.ToLowerInvariant();
        var ps = f.Parameters;
        if (f.CallTarget != null) throw new SqlErr($"Cannot find either column \"{f.CallTarget}\" or the user-defined function \"{name}\".", 4121);
        string A(int i) => X(ps[i]);
        string distinct = f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "";
        TType a0 = null; string s0 = null;
        if (ps.Count > 0 && !(name is "dateadd" or "datediff" or "datepart" or "datename") && !(ps[0] is ColumnReferenceExpression { ColumnType: ColumnType.Wildcard }))
            s0 = X(ps[0], out a0);
        t = null;
        string sql;
        switch (name)
        {
            case "getdate": case "sysdatetime": case "current_timestamp": t = TType.Make("datetime"); return Now();
            case "getutcdate": t = TType.Make("datetime"); return "tsql_getutcdate()";
            case "isnull": { var b = X(ps[1], out var bt); t = a0 ?? bt; return $"ifnull({s0}, {b})"; }
            case "len": t = TType.Int; return $"length(rtrim({s0}))";
            case "datalength": t = TType.Int; return $"length(CAST({s0} AS BLOB))";
            case "ltrim": case "rtrim": case "upper": case "lower": case "trim": t = a0?.IsStr == true ? a0 : TType.Str(); return $"{name}({s0})";
            case "replace": t = TType.Str(); return $"replace({s0}, {A(1)}, {A(2)})";
            case "substring": t = TType.Str(); return $"substr({s0}, {A(1)}, {A(2)})";
            case "charindex": t = TType.Int; return $"tsql_charindex({s0}, {A(1)}{(ps.Count > 2 ? ", " + A(2) : "")})";
            case "replicate": t = TType.Str(); return $"tsql_replicate({s0}, {A(1)})";
            case "space": t = TType.Str(); return $"tsql_replicate(' ', {s0})";
            case "reverse": t = TType.Str(); return $"tsql_reverse({s0})";
            case "abs": t = a0; return $"abs({s0})";
            case "sign": t = a0; return $"(CASE WHEN {s0} > 0 THEN 1 WHEN {s0} < 0 THEN -1 WHEN {s0} = 0 THEN 0 END)";
            case "floor": case "ceiling": t = a0?.IsDec == true ? TType.Dec(a0.P, 0) : a0; return $"tsql_{name}({s0})";
            case "round": t = a0; return $"tsql_round({s0}, {A(1)})";
            case "power": t = TType.Higher(a0, TType.Make("float")); return $"tsql_power({s0}, {A(1)})";
            case "sqrt": t = TType.Make("float"); return $"tsql_power({s0}, 0.5)";
            case "isnumeric": t = TType.Int; return $"tsql_isnumeric({s0})";
            case "newid": t = TType.Make("uniqueidentifier"); return "tsql_newid()";
            case "dateadd": t = TType.Make("datetime"); return $"tsql_dateadd('{Part(ps[0])}', {A(1)}, {A(2)})";
            case "datediff": t = TType.Int; return $"tsql_datediff('{Part(ps[0])}', {A(1)}, {A(2)})";
            case "datepart": t = TType.Int; return $"tsql_datepart('{Part(ps[0])}', {A(1)})";
            // DATENAME gives the DATEPART result in text form here, whereas SQL Server returns
            // names for parts such as month and weekday ('January', 'Monday').
            case "datename": t = TType.Str(30); return $"CAST(tsql_datepart('{Part(ps[0])}', {A(1)}) AS TEXT)";
            case "year": case "month": case "day": t = TType.Int; return $"tsql_datepart('{name}', {s0})";
            // IDENT_CURRENT ignores its table argument and gives the same value as SCOPE_IDENTITY
            // in this stub, whereas SQL Server returns the last identity generated for the named
            // table in any session or scope.
            case "scope_identity": case "ident_current": t = TType.Dec(38, 0); return Param(S.LastIdentity);
            case "db_name": t = TType.Str(128); return Lit(S.DbName);
            // All of these return the fixed text 'dbo' in this stub, while SQL Server returns the
            // actual user, login, workstation or application name of the connection.
            case "user_name": case "suser_sname": case "suser_name": case "host_name": case "app_name": t = TType.Str(128); return "'dbo'";
            case "object_id":
                {
                    t = TType.Int;
                    // Only a string literal argument is looked up, with schema and brackets
                    // dropped, and any other argument gives NULL here, whereas SQL Server's
                    // OBJECT_ID evaluates any string expression and respects the schema part.
                    var nm = ((ps[0] as StringLiteral)?.Value ?? "").Split('.')[^1].Trim('[', ']');
                    return S.ObjectId(nm)?.ToString() ?? "NULL";
                }
            case "count": t = TType.Int; sql = s0 == null ? "count(*)" : $"count({distinct}{s0})"; break;
            case "count_big": t = TType.Make("bigint"); sql = s0 == null ? "count(*)" : $"count({distinct}{s0})"; break;
            case "sum":
                t = a0 == null ? null : a0.IsDec ? TType.Dec(38, a0.S) : a0.IsFloat ? TType.Make("float") : a0.N == "bigint" ? a0 : TType.Int;
                sql = $"sum({distinct}{s0})"; break;
            case "avg":
                t = a0 == null ? null : a0.IsDec ? TType.Dec(38, Math.Max(6, a0.S)) : a0.IsFloat ? TType.Make("float") : TType.Int;
                sql = t?.IsInt == true ? $"CAST(avg({distinct}{s0}) AS INTEGER)" : $"avg({distinct}{s0})"; break;
            case "min": case "max": t = a0; sql = $"{name}({distinct}{s0})"; break;
            case "row_number": case "rank": case "dense_rank": t = TType.Make("bigint"); sql = name + "()"; break;
            default: throw new SqlErr($"'{name}' is not a recognized built-in function name.", 195);
        }
        if (f.OverClause != null)
        {
            var o = f.OverClause; var parts = new List<string>();
            if (o.Partitions.Count > 0) parts.Add("PARTITION BY " + string.Join(", ", o.Partitions.Select(X)));
            if (o.OrderByClause != null) parts.Add(OrderBy(o.OrderByClause).Substring(1));
            sql += " OVER (" + string.Join(" ", parts) + ")";
        }
        return sql;
    }

    string Convert(DataTypeReference dt, ScalarExpression x, ScalarExpression style, out TType t)
    {
        t = TType.From(dt);
        var a = X(x, out var xt);
        if (t.N == "bit") return $"(CAST({a} AS INTEGER) <> 0)";
        if (t.IsInt) return $"CAST({a} AS INTEGER)";
        if (t.IsDec) return $"tsql_round({a}, {t.S})";
        if (t.IsFloat) return $"CAST({a} AS REAL)";
        if (t.IsDate) return t.N == "date" ? $"tsql_date({a})" : $"tsql_dt({a})";
        if (t.IsStr)
        {
            if (t.Len == 0) t.Len = 30;
            var st = style == null ? "-1" : X(style);
            return $"tsql_str({a}, '{xt?.N}', {xt?.S ?? 0}, {st}, {(t.N == "uniqueidentifier" ? 0 : t.Len)})";
        }
        return a;
    }

    /// <summary>Value for a column being assigned (INSERT/UPDATE): dates are normalised to the stored text form.</summary>
    public string Value(ScalarExpression e, TType target)
    {
        if (target?.IsDate == true && e is StringLiteral s && Functions.TryDate(s.Value, out var d))
            return Lit(target.N == "date" ? Functions.FmtDate(d) : Functions.FmtDt(d));
        if (target != null && (target.IsInt || target.IsDec || target.IsFloat) && e is StringLiteral n)
            return decimal.TryParse(n.Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var num) ? num.ToString(CultureInfo.InvariantCulture) : n.Value.Trim() == "" ? "0" : Lit(n.Value);
        var v = X(e, out var t);
        if (target?.IsDate == true && t?.IsDate != true && !(e is NullLiteral)) return (target.N == "date" ? "tsql_date(" : "tsql_dt(") + v + ")";
        if (target?.N == "bit" && t?.IsStr == true) return $"(CASE WHEN {v} IN ('1','true','True','TRUE') THEN 1 WHEN {v} IS NULL THEN NULL ELSE 0 END)";
        return v;
    }

    // ---------------------------------------------------------------- predicates
    (string, string) Pair(ScalarExpression a, ScalarExpression b, out bool text)
    {
        var l = X(a, out var lt); var r = X(b, out var rt);
        if (lt?.IsDate == true && rt?.IsDate != true) r = Value(b, lt);
        else if (rt?.IsDate == true && lt?.IsDate != true) l = Value(a, rt);
        text = (lt?.IsStr == true || lt == null) && (rt?.IsStr == true || rt == null) && (lt != null || rt != null);
        return (l, r);
    }

    public string B(BooleanExpression b)
    {
        switch (b)
        {
            case BooleanComparisonExpression c:
                {
                    var (l, r) = Pair(c.FirstExpression, c.SecondExpression, out var text);
                    var op = c.ComparisonType switch
                    {
                        BooleanComparisonType.Equals => "=", BooleanComparisonType.GreaterThan => ">", BooleanComparisonType.LessThan => "<",
                        BooleanComparisonType.GreaterThanOrEqualTo => ">=", BooleanComparisonType.LessThanOrEqualTo => "<=",
                        BooleanComparisonType.NotLessThan => ">=", BooleanComparisonType.NotGreaterThan => "<=", _ => "<>"
                    };
                    // COLLATE NOCASE folds only the ASCII letters A to Z, unlike SQL Server's
                    // case-insensitive collations, which also fold accented and other non-ASCII
                    // letters.
                    return $"{l} {op} {r}{(text ? " COLLATE NOCASE" : "")}";
                }
            case BooleanBinaryExpression bb:
                return $"({B(bb.FirstExpression)} {(bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? "AND" : "OR")} {B(bb.SecondExpression)})";
            case BooleanNotExpression n: return $"(NOT {B(n.Expression)})";
            case BooleanParenthesisExpression p: return "(" + B(p.Expression) + ")";
            case BooleanIsNullExpression i: return $"({X(i.Expression)} IS {(i.IsNot ? "NOT " : "")}NULL)";
            case InPredicate ip:
                {
                    var a = X(ip.Expression, out var at);
                    string list = ip.Subquery != null ? Sub(ip.Subquery.QueryExpression).Sql : string.Join(", ", ip.Values.Select(v => Value(v, at)));
                    return $"({a}{(at?.IsStr == true ? " COLLATE NOCASE" : "")} {(ip.NotDefined ? "NOT IN" : "IN")} ({list}))";
                }
            case LikePredicate lp:
                // The pattern is handed to SQLite's LIKE unchanged, so SQL Server bracket
                // wildcards such as [a-c] or [^x] match literally here instead of as character
                // sets.
                return $"({X(lp.FirstExpression)} {(lp.NotDefined ? "NOT LIKE" : "LIKE")} {X(lp.SecondExpression)}{(lp.EscapeExpression != null ? " ESCAPE " + X(lp.EscapeExpression) : "")})";
            case BooleanTernaryExpression bt:
                {
                    var (a, lo) = Pair(bt.FirstExpression, bt.SecondExpression, out var text);
                    var (_, hi) = Pair(bt.FirstExpression, bt.ThirdExpression, out _);
                    return $"({a}{(text ? " COLLATE NOCASE" : "")} {(bt.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? "NOT BETWEEN" : "BETWEEN")} {lo} AND {hi})";
                }
            case ExistsPredicate ep: return $"EXISTS ({Sub(ep.Subquery.QueryExpression).Sql})";
        }
        throw new SqlErr("Unsupported condition: " + b.GetType().Name);
    }

    // ---------------------------------------------------------------- queries
    Query Sub(QueryExpression q)
    {
        var saved = sc; sc = new Scope { Up = saved };
        try { return Query(q); } finally { sc = saved; }
    }

    public Query Query(QueryExpression qe)
    {
        switch (qe)
        {
            case QuerySpecification qs: return Spec(qs);
            case QueryParenthesisExpression p:
                {
                    var q = Sub(p.QueryExpression);
                    if (p.OrderByClause != null) q.Sql = $"SELECT * FROM ({q.Sql}){OrderBy(p.OrderByClause)}";
                    return q;
                }
            case BinaryQueryExpression b:
                {
                    var a = Part(b.FirstQueryExpression); var c = Part(b.SecondQueryExpression);
                    var op = b.BinaryQueryExpressionType switch
                    {
                        BinaryQueryExpressionType.Union => b.All ? "UNION ALL" : "UNION",
                        BinaryQueryExpressionType.Except => "EXCEPT", _ => "INTERSECT"
                    };
                    var cols = a.Cols.Select((x, i) => { var n = x.Copy(x.Name); n.T = i < c.Cols.Count ? TType.Higher(x.T, c.Cols[i].T) : x.T; n.Table = null; n.Ident = false; return n; }).ToList();
                    return new Query { Sql = $"{a.Sql} {op} {c.Sql}{(b.OrderByClause != null ? OrderBy(b.OrderByClause) : "")}", Cols = cols };
                }
        }
        throw new SqlErr("Unsupported query: " + qe.GetType().Name);
    }

    Query Part(QueryExpression q)
    {
        var r = Sub(q is QueryParenthesisExpression p ? p.QueryExpression : q);
        if (q is QuerySpecification { TopRowFilter: not null } || q is QueryParenthesisExpression || q.OrderByClause != null) r.Sql = $"SELECT * FROM ({r.Sql})";
        return r;
    }

    string OrderBy(OrderByClause o) =>
        " ORDER BY " + string.Join(", ", o.OrderByElements.Select(e => X(e.Expression) + (e.SortOrder == SortOrder.Descending ? " DESC" : "")));

    Query Spec(QuerySpecification qs)
    {
        var from = qs.FromClause == null ? "" : " FROM " + string.Join(", ", qs.FromClause.TableReferences.Select(TableRef));
        var cols = new List<Col>(); var parts = new List<string>();
        foreach (var el in qs.SelectElements)
        {
            switch (el)
            {
                case SelectStarExpression st:
                    {
                        var q = st.Qualifier?.Identifiers[^1].Value;
                        foreach (var s in sc.S) if (q == null || Eq(s.Name, q)) cols.AddRange(s.Cols.Select(c => c.Copy(c.Name)));
                        parts.Add(q == null ? "*" : Q(q) + ".*");
                        break;
                    }
                case SelectScalarExpression ss:
                    {
                        var sql = X(ss.Expression, out var t);
                        Col col = null;
                        if (ss.Expression is ColumnReferenceExpression cr && cr.ColumnType == ColumnType.Regular)
                            col = Resolve(cr.MultiPartIdentifier.Identifiers, out _)?.Copy(ss.ColumnName?.Value ?? cr.MultiPartIdentifier.Identifiers[^1].Value)
                                ?? new Col { Name = ss.ColumnName?.Value ?? cr.MultiPartIdentifier.Identifiers[^1].Value };
                        col ??= new Col { Name = ss.ColumnName?.Value ?? "", T = t };
                        cols.Add(col);
                        parts.Add(ss.ColumnName != null ? sql + " AS " + Q(ss.ColumnName.Value) : sql);
                        break;
                    }
                case SelectSetVariable sv:
                    {
                        if (!C.V.ContainsKey(sv.Variable.Name)) throw new SqlErr($"Must declare the scalar variable \"{sv.Variable.Name}\".", 137);
                        var sql = X(sv.Expression, out var t);
                        if (sv.AssignmentKind == AssignmentKind.AddEquals) sql = $"({Param(C.V[sv.Variable.Name].Val)} + {sql})";
                        cols.Add(new Col { Name = "", T = t, Assign = sv.Variable.Name });
                        parts.Add(sql);
                        break;
                    }
                default: throw new SqlErr("Unsupported select element " + el.GetType().Name);
            }
        }
        var sb = "SELECT " + (qs.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + string.Join(", ", parts) + from;
        if (qs.WhereClause != null) sb += " WHERE " + B(qs.WhereClause.SearchCondition);
        if (qs.GroupByClause != null)
            sb += " GROUP BY " + string.Join(", ", qs.GroupByClause.GroupingSpecifications.Select(g =>
                g is ExpressionGroupingSpecification eg ? X(eg.Expression) : throw new SqlErr("Unsupported GROUP BY")));
        if (qs.HavingClause != null) sb += " HAVING " + B(qs.HavingClause.SearchCondition);
        if (qs.OrderByClause != null) sb += OrderBy(qs.OrderByClause);
        // TOP with PERCENT adds no LIMIT in this stub, so all rows come back, whereas SQL Server
        // returns only that percentage of the rows.
        if (qs.TopRowFilter != null && !qs.TopRowFilter.Percent) sb += " LIMIT " + X(qs.TopRowFilter.Expression);
        if (qs.OffsetClause != null) sb += (qs.TopRowFilter == null ? " LIMIT " + X(qs.OffsetClause.FetchExpression) : "") + " OFFSET " + X(qs.OffsetClause.OffsetExpression);
        bool single = qs.FromClause?.TableReferences.Count == 1 && qs.FromClause.TableReferences[0] is NamedTableReference && qs.GroupByClause == null;
        return new Query { Sql = sb, Cols = cols, SingleTable = single };
    }

    public string TableRef(TableReference tr)
    {
        switch (tr)
        {
            case NamedTableReference n:
                {
                    var name = n.SchemaObject.BaseIdentifier.Value; var alias = n.Alias?.Value;
                    var cols = S.TableCols(name) ?? throw new SqlErr($"Invalid object name '{name}'.", 208);
                    AddSource(alias ?? name, name, cols);
                    return Q(name) + (alias != null ? " AS " + Q(alias) : "");
                }
            case QualifiedJoin j:
                {
                    var a = TableRef(j.FirstTableReference); var b = TableRef(j.SecondTableReference);
                    var kind = j.QualifiedJoinType switch
                    {
                        QualifiedJoinType.Inner => "INNER JOIN", QualifiedJoinType.LeftOuter => "LEFT JOIN",
                        QualifiedJoinType.RightOuter => "RIGHT JOIN", _ => "FULL JOIN"
                    };
                    return $"{a} {kind} {b} ON {B(j.SearchCondition)}";
                }
            case UnqualifiedJoin u:
                // CROSS APPLY and OUTER APPLY raise an error in this stub, while SQL Server
                // supports both.
                if (u.UnqualifiedJoinType != UnqualifiedJoinType.CrossJoin) throw new SqlErr("APPLY is not supported");
                return $"{TableRef(u.FirstTableReference)} CROSS JOIN {TableRef(u.SecondTableReference)}";
            case JoinParenthesisTableReference jp: return "(" + TableRef(jp.Join) + ")";
            case QueryDerivedTable d:
                {
                    var q = Sub(d.QueryExpression);
                    var cols = q.Cols.Select((c, i) => c.Copy(i < d.Columns.Count ? d.Columns[i].Value : c.Name)).ToList();
                    AddSource(d.Alias.Value, null, cols);
                    return $"({q.Sql}) AS {Q(d.Alias.Value)}";
                }
        }
        throw new SqlErr("Unsupported table source: " + tr.GetType().Name);
    }
}
