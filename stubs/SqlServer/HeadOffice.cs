// Stand-in for the head office's web service (the server behind the POS program's RmoWebService,
// and behind the NC middleware and shift API of stubs/HeadOffice): HTTP on 127.0.0.1, each call
// run on the head-office database (--rmo, made from db/schema.sql and db/headoffice.sql).
// POST /<call> with form fields; the answer is a DataSet as XML with its schema, or status 500 with
// the error text. Calls: "sql" runs the batch in field sql and answers its result sets;
// "SaveDataEx" saves the changed rows of a DataSet (fields schema, data as a DiffGram, and
// sql.<table> = the select the table came from); any other name runs the head-office procedure of
// that name with the fields as its @parameters. Calls are served one at a time.
using System.Collections.Specialized;
using System.Data;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

static class HeadOffice
{
    public static void Start(int port, string dataDir, string db)
    {
        var http = new HttpListener();
        http.Prefixes.Add($"http://127.0.0.1:{port}/");
        http.Start();
        new Thread(() =>
        {
            while (true)
            {
                var ctx = http.GetContext();
                string reply;
                try { reply = Answer(ctx.Request, dataDir, db); }
                catch (Exception e) { reply = e.Message; ctx.Response.StatusCode = 500; }
                try
                {
                    ctx.Response.ContentType = ctx.Response.StatusCode == 500 ? "text/plain; charset=utf-8" : "text/xml; charset=utf-8";
                    ctx.Response.OutputStream.Write(Encoding.UTF8.GetBytes(reply));
                    ctx.Response.Close();
                }
                catch (Exception e) when (e is HttpListenerException or IOException) { }
            }
        }) { IsBackground = true }.Start();
    }

    static string Answer(HttpListenerRequest req, string dataDir, string db)
    {
        string body;
        using (var r = new StreamReader(req.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
        var f = HttpUtility.ParseQueryString(body);
        string call = req.Url.AbsolutePath.Trim('/');
        var sets = new Sets();
        using (var s = new Session(dataDir, db) { Out = sets })
        {
            if (call == "sql") s.RunBatch(f["sql"] ?? "", new Ctx());
            else if (call == "SaveDataEx") sets.Result(new List<Col> { new Col { Name = "FCount", T = TType.Int } }, new List<object[]> { new object[] { (long)Save(s, f) } }, false);
            else s.RunProc(call, f.AllKeys.Select(k => ("@" + k, (object)f[k])).ToList(), new Ctx());
        }
        var w = new StringWriter();
        sets.Ds.WriteXml(w, XmlWriteMode.WriteSchema);
        return w.ToString();
    }

    /// <summary>Writes the added, changed and deleted rows of each table into the table its select reads, by primary key, in one transaction.</summary>
    static int Save(Session s, NameValueCollection f)
    {
        var ds = new DataSet();
        ds.ReadXmlSchema(new StringReader(f["schema"]));
        ds.ReadXml(new StringReader(f["data"]), XmlReadMode.DiffGram);
        int n = 0;
        s.Begin();
        foreach (DataTable dt in ds.Tables)
        {
            var sql = f["sql." + dt.TableName];
            if (sql == null) continue;
            var name = Regex.Match(sql, @"\bfrom\s+(?:\[?dbo\]?\.)?\[?(\w+)", RegexOptions.IgnoreCase).Groups[1].Value;
            var cols = (s.TableCols(name) ?? throw new SqlErr($"Invalid object name '{name}'.", 208)).Where(c => dt.Columns.Contains(c.Name)).ToList();
            foreach (DataRow r in dt.Rows)
            {
                if (r.RowState == DataRowState.Unchanged) continue;
                var ctx = new Ctx();
                string V(Col c, DataRowVersion v) { var p = "@v" + ctx.V.Count; ctx.V[p] = new Var { T = c.T, Val = Functions.Coerce(r[c.Name, v], c.T) }; return p; }
                string Where() => string.Join(" and ", cols.Where(c => c.Key).Select(c => $"[{c.Name}] = {V(c, DataRowVersion.Original)}"));
                var set = cols.Where(c => !c.Ident).ToList();
                // As SqlCommandBuilder does, an insert leaves out the columns the row has no value for, so their defaults apply.
                var ins = r.RowState == DataRowState.Added ? set.Where(c => r[c.Name] != DBNull.Value).ToList() : set;
                s.RunBatch(r.RowState switch
                {
                    DataRowState.Added => $"insert into [{name}] ({string.Join(",", ins.Select(c => $"[{c.Name}]"))}) values ({string.Join(",", ins.Select(c => V(c, DataRowVersion.Current)))})",
                    DataRowState.Deleted => $"delete from [{name}] where {Where()}",
                    _ => $"update [{name}] set {string.Join(",", set.Select(c => $"[{c.Name}] = {V(c, DataRowVersion.Current)}"))} where {Where()}",
                }, ctx);
                n++;
            }
        }
        s.Commit();
        return n;
    }

    /// <summary>Collects the result sets into a DataSet, typed by their SQL Server types.</summary>
    class Sets : ISink
    {
        public readonly DataSet Ds = new("NewDataSet");

        public void Result(List<Col> cols, List<object[]> rows, bool browse)
        {
            var t = Ds.Tables.Add("Table" + (Ds.Tables.Count == 0 ? "" : Ds.Tables.Count.ToString()));
            foreach (var c in cols)
            {
                string n = string.IsNullOrEmpty(c.Name) ? "Column" + (t.Columns.Count + 1) : c.Name;
                for (int i = 1; t.Columns.Contains(n); i++) n = c.Name + i;
                var col = t.Columns.Add(n, Clr(c.T));
                if (col.DataType == typeof(DateTime)) col.DateTimeMode = DataSetDateTime.Unspecified;
            }
            foreach (var row in rows)
                t.Rows.Add(row.Select((v, i) => Value(t.Columns[i].DataType, cols[i].T, v)).ToArray());
        }

        public void Done(bool inProc, ushort curCmd, long? count) { }
        public void ProcDone() { }

        static Type Clr(TType t) => t == null ? typeof(string) : t.N == "bit" ? typeof(bool) : t.N == "bigint" ? typeof(long) : t.IsInt ? typeof(int)
            : t.IsDec ? typeof(decimal) : t.IsFloat ? typeof(double) : t.IsDate ? typeof(DateTime) : t.IsBin ? typeof(byte[]) : typeof(string);

        static object Value(Type type, TType t, object v)
        {
            if (v is null or DBNull) return DBNull.Value;
            try
            {
                if (type == typeof(bool)) return Functions.Num(v) != 0;
                if (type == typeof(long)) return (long)decimal.Truncate(Functions.Num(v));
                if (type == typeof(int)) return (int)decimal.Truncate(Functions.Num(v));
                if (type == typeof(decimal)) return Math.Round(Functions.Num(v), t.S, MidpointRounding.AwayFromZero);
                if (type == typeof(double)) return v is double d ? d : (double)Functions.Num(v);
                if (type == typeof(DateTime)) return Functions.TryDate(v, out var dt) ? dt : DBNull.Value;
                if (type == typeof(byte[])) return v as byte[] ?? Encoding.Unicode.GetBytes(Functions.Str(v));
                return Functions.Str(v);
            }
            catch (FormatException) { return DBNull.Value; }
        }
    }
}
