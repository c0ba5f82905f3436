// Substituto do Crystal Reports: tipos de CrystalDecisions.Shared usados por WebRPT.RPT.

namespace CrystalDecisions.Shared
{
    /// <summary>
    /// These enums keep Crystal's numeric values but hold only a few members; for example, only PDF
    /// (5) and CSV (11) of Crystal's export formats exist here.
    /// </summary>
    public enum ExportFormatType { PortableDocFormat = 5, CharacterSeparatedValues = 11 }
    public enum ExportDestinationType { DiskFile = 1 }
    public enum CsvExportMode { Standard = 0 }
    public enum CsvExportSectionsOption { ExportIsolated = 1 }
    public enum PaperOrientation { DefaultPaperOrientation = 0, Portrait = 1, Landscape = 2 }
    public enum PaperSize { DefaultPaperSize = 0 }
    public enum ParameterValueKind { NumberParameter = 0, CurrencyParameter = 1, BooleanParameter = 2, DateParameter = 3, StringParameter = 4, DateTimeParameter = 5, TimeParameter = 6 }

    public class ExportOptions
    {
        public ExportDestinationType ExportDestinationType { get; set; }
        public ExportFormatType ExportFormatType { get; set; }
        public object ExportFormatOptions { get; set; }
        public object ExportDestinationOptions { get; set; }
    }

    public class DiskFileDestinationOptions
    {
        public string DiskFileName { get; set; }
    }

    public class CharacterSeparatedValuesFormatOptions
    {
        public string Delimiter { get; set; }
        public string SeparatorText { get; set; }
        public CsvExportMode ExportMode { get; set; }
        public CsvExportSectionsOption ReportSectionsOption { get; set; }
        public CsvExportSectionsOption GroupSectionsOption { get; set; }
    }

    public class ParameterDiscreteValue
    {
        public object Value { get; set; }
    }

    /// <summary>
    /// Conexão de uma fonte de dados do relatório.
    /// </summary>
    public interface IConnectionInfo
    {
        string ServerName { get; }
        string DatabaseName { get; }
        string UserID { get; }
        void SetConnection(string server, string database, string user, string password);
    }

    internal class ConnectionInfo : IConnectionInfo
    {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }

        public void SetConnection(string server, string database, string user, string password)
        {
            ServerName = server;
            DatabaseName = database;
            UserID = user;
            Password = password;
        }
    }

    public class PrintOptions
    {
        public PaperSize PaperSize { get; set; }
        public PaperOrientation PaperOrientation { get; set; }
        public string PrinterName { get; set; }
    }
}
