// Stand-in for Grid++Report (the grproLib COM report renderer), which can't be had here.
// A template (.grf) is plain text in sections: [Query] holds the default query, and the lines of
// [ReportHeader], [DetailGrid] and [ReportFooter] are the output. In a line, [#Field#] or
// [#Field:format#] becomes the record's value: header and footer take the first record, the
// detail lines repeat for each record. The records are the query's rows, run through the
// Recordset's (OLE DB style) ConnectionString, then the ones added by Append/FieldByName/Post.
// Print appends the text to the file named by Printer.PrinterName (PRN when unset) in the working
// folder; Export writes it to the export option's FileName. Both use Encoding.Default.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace grproLib
{
    public enum GRExportType
    {
        gretTXT = 1
    }

    public class GridppReport
    {
        private readonly Dictionary<string, List<string>> sections = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        private readonly GRRecordset recordset = new GRRecordset();
        private readonly GRPrinter printer = new GRPrinter();
        private GRExportOption exportOption;

        public IGRDetailGrid DetailGrid { get { return recordset; } }

        public IGRPrinter Printer { get { return printer; } }

        public bool LoadFromFile(string path)
        {
            sections.Clear();
            recordset.Reset();
            if (!File.Exists(path)) return false;
            List<string> lines = null;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                Match m = Regex.Match(line, @"^\[(Query|ReportHeader|DetailGrid|ReportFooter)\]\s*$");
                if (m.Success) sections[m.Groups[1].Value] = lines = new List<string>();
                else if (lines != null) lines.Add(line);
            }
            recordset.QuerySQL = string.Join("\n", Section("Query")).Trim();
            return true;
        }

        public IGRField FieldByName(string name)
        {
            return new GRField(recordset.Current, name);
        }

        /// <summary>
        /// showDialog is ignored here, unlike Grid++Report, which shows the print dialog when it is
        /// true.
        /// </summary>
        public void Print(bool showDialog)
        {
            string name = string.IsNullOrEmpty(printer.PrinterName) ? "PRN" : printer.PrinterName;
            File.AppendAllLines(name, Render(false), Encoding.Default);
        }

        /// <summary>
        /// The export type is ignored: every export here is plain text, starting from default
        /// option values.
        /// </summary>
        public IGRExportOption PrepareExport(GRExportType type)
        {
            return exportOption = new GRExportOption();
        }

        /// <summary>
        /// showDialog is ignored here, so no export dialog ever appears, unlike Grid++Report when
        /// it is true.
        /// </summary>
        public void Export(bool showDialog)
        {
            IEnumerable<string> lines = Render(exportOption.OnlyExportDetailGrid);
            if (exportOption.SupressEmptyLines) lines = lines.Where(l => l.Trim() != "");
            File.WriteAllLines(exportOption.FileName, lines, Encoding.Default);
        }

        public void UnprepareExport()
        {
            exportOption = null;
        }

        private List<string> Section(string name)
        {
            List<string> lines;
            return sections.TryGetValue(name, out lines) ? lines : new List<string>();
        }

        private List<string> Render(bool onlyDetail)
        {
            List<Dictionary<string, object>> records = recordset.Records();
            Dictionary<string, object> first = records.Count > 0 ? records[0] : new Dictionary<string, object>();
            List<string> text = new List<string>();
            if (!onlyDetail) text.AddRange(Fill("ReportHeader", first));
            foreach (Dictionary<string, object> record in records) text.AddRange(Fill("DetailGrid", record));
            if (!onlyDetail) text.AddRange(Fill("ReportFooter", first));
            return text;
        }

        private IEnumerable<string> Fill(string section, Dictionary<string, object> record)
        {
            return Section(section).Select(line => Regex.Replace(line, @"\[#(\w+)(?::(.*?))?#\]", m =>
            {
                object value;
                if (!record.TryGetValue(m.Groups[1].Value, out value) || value == null || value == DBNull.Value) return "";
                IFormattable formattable = value as IFormattable;
                return m.Groups[2].Success && formattable != null ? formattable.ToString(m.Groups[2].Value, null) : value.ToString();
            }));
        }

        private class GRRecordset : IGRDetailGrid, IGRRecordset
        {
            private readonly List<Dictionary<string, object>> posted = new List<Dictionary<string, object>>();

            public IGRRecordset Recordset { get { return this; } }
            public string ConnectionString { get; set; }
            public string QuerySQL { get; set; }
            public Dictionary<string, object> Current { get; private set; }

            public void Append()
            {
                Current = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            }

            public void Post()
            {
                posted.Add(Current);
            }

            public void Reset()
            {
                posted.Clear();
                Current = null;
            }

            public List<Dictionary<string, object>> Records()
            {
                List<Dictionary<string, object>> records = new List<Dictionary<string, object>>();
                if (!string.IsNullOrEmpty(QuerySQL))
                {
                    DbConnectionStringBuilder ole = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
                    SqlConnectionStringBuilder sql = new SqlConnectionStringBuilder();
                    foreach (string key in new[] { "Data Source", "Initial Catalog", "User ID", "Password" })
                        if (ole.ContainsKey(key)) sql[key] = ole[key];
                    DataTable dt = new DataTable();
                    using (SqlDataAdapter da = new SqlDataAdapter(QuerySQL, sql.ConnectionString)) da.Fill(dt);
                    foreach (DataRow row in dt.Rows)
                        records.Add(dt.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => row[c], StringComparer.OrdinalIgnoreCase));
                }
                records.AddRange(posted);
                return records;
            }
        }

        private class GRField : IGRField
        {
            private readonly Dictionary<string, object> record;
            private readonly string name;

            public GRField(Dictionary<string, object> record, string name)
            {
                this.record = record;
                this.name = name;
            }

            public string AsString { get { return Convert.ToString(record[name]); } set { record[name] = value; } }
            public DateTime AsDateTime { get { return Convert.ToDateTime(record[name]); } set { record[name] = value; } }
            public double AsFloat { get { return Convert.ToDouble(record[name]); } set { record[name] = value; } }
        }

        private class GRPrinter : IGRPrinter
        {
            public string PrinterName { get; set; }
        }

        private class GRExportOption : IGRExportOption, IGRE2TXTOption
        {
            public string FileName { get; set; }
            public IGRE2TXTOption AsE2TXTOption { get { return this; } }
            public bool OnlyExportDetailGrid { get; set; }
            public bool SupressEmptyLines { get; set; }
        }
    }

    public interface IGRDetailGrid
    {
        IGRRecordset Recordset { get; }
    }

    public interface IGRRecordset
    {
        string ConnectionString { get; set; }
        string QuerySQL { get; set; }
        void Append();
        void Post();
    }

    public interface IGRField
    {
        string AsString { get; set; }
        DateTime AsDateTime { get; set; }
        double AsFloat { get; set; }
    }

    public interface IGRPrinter
    {
        string PrinterName { get; set; }
    }

    public interface IGRExportOption
    {
        string FileName { get; set; }
        IGRE2TXTOption AsE2TXTOption { get; }
    }

    public interface IGRE2TXTOption
    {
        bool OnlyExportDetailGrid { get; set; }
        bool SupressEmptyLines { get; set; }
    }
}
