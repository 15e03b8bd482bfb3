// Stand-in for Grid++Report (the grproLib COM report renderer), which can't be had here.
using System;

namespace grproLib
{
    public enum GRExportType
    {
        gretTXT = 1
    }

    public class GridppReport
    {
        public IGRDetailGrid DetailGrid { get { throw new NotImplementedException("issue 12"); } }

        public IGRPrinter Printer { get { throw new NotImplementedException("issue 12"); } }

        public bool LoadFromFile(string path)
        {
            throw new NotImplementedException("issue 12");
        }

        public IGRField FieldByName(string name)
        {
            throw new NotImplementedException("issue 12");
        }

        public void Print(bool showDialog)
        {
            throw new NotImplementedException("issue 12");
        }

        public IGRExportOption PrepareExport(GRExportType type)
        {
            throw new NotImplementedException("issue 12");
        }

        public void Export(bool showDialog)
        {
            throw new NotImplementedException("issue 12");
        }

        public void UnprepareExport()
        {
            throw new NotImplementedException("issue 12");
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
