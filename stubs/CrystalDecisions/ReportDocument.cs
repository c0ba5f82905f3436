// Substituto do Crystal Reports: CrystalDecisions.CrystalReports.Engine.ReportDocument e suas definições de parâmetros.
//
// O arquivo de relatório que este substituto lê é texto, uma definição por linha:
//   titulo=<título do relatório>
//   sql=<comando SQL do relatório>
//   parametro=<nome>|<ParameterValueKind>|<texto da pergunta>|<valor inicial>|<valores padrão separados por ;>
// Linhas em branco ou iniciadas por # são ignoradas.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CrystalDecisions.ReportAppServer.ClientDoc;
using CrystalDecisions.ReportAppServer.Controllers;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : IDisposable, ISCRRowsetController
    {
        private string cTitulo;
        private string cSql;
        private readonly Dictionary<string, object> lstValores = new Dictionary<string, object>();

        public List<IConnectionInfo> DataSourceConnections { get; } = new List<IConnectionInfo>();
        public List<ReportDocument> Subreports { get; } = new List<ReportDocument>();
        public PrintOptions PrintOptions { get; } = new PrintOptions();
        public DataDefinition DataDefinition { get; } = new DataDefinition();
        public ReportClientDocument ReportClientDocument { get; } = new ReportClientDocument();
        public List<object> Rows { get; } = new List<object>();

        public ReportDocument()
        {
            ReportClientDocument.RowsetController = this;
        }

        public void Load(string filename)
        {
            cTitulo = Path.GetFileNameWithoutExtension(filename);
            DataSourceConnections.Clear();
            DataSourceConnections.Add(new ConnectionInfo());
            // Unlike Crystal, which opens a binary .rpt, this parses the text format described
            // above. A line without = throws InvalidDataException, and keys other than the three
            // shown are skipped.
            foreach (var linha in File.ReadAllLines(filename, Encoding.UTF8).Select(x => x.Trim()).Where(x => x != "" && !x.StartsWith("#")))
            {
                int igual = linha.IndexOf('=');
                if (igual < 0)
                {
                    throw new InvalidDataException("Arquivo de relatório inválido: " + linha);
                }
                string chave = linha.Substring(0, igual), valor = linha.Substring(igual + 1);
                if (chave == "titulo")
                {
                    cTitulo = valor;
                }
                else if (chave == "sql")
                {
                    cSql = valor;
                }
                else if (chave == "parametro")
                {
                    var partes = (valor + "||||").Split('|');
                    var definicao = new ParameterFieldDefinition
                    {
                        Name = partes[0],
                        ParameterValueKind = (ParameterValueKind)Enum.Parse(typeof(ParameterValueKind), partes[1]),
                        PromptText = partes[2],
                        InitialValue = partes[3] == "" ? null : partes[3]
                    };
                    definicao.DefaultValues.AddRange(partes[4].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(x => new ParameterDiscreteValue { Value = x }));
                    DataDefinition.ParameterFields.Add(definicao);
                    ReportClientDocument.DataDefController.DataDefinition.ParameterFields.Add(definicao);
                }
            }
        }

        public void SetDatabaseLogon(string user, string password, string server, string database)
        {
            foreach (var conexao in DataSourceConnections)
            {
                conexao.SetConnection(server, database, user, password);
            }
        }

        public void SetParameterValue(string name, object val)
        {
            if (!DataDefinition.ParameterFields.Any(x => x.Name == name))
            {
                throw new ArgumentException("Invalid parameter field name: " + name);
            }
            lstValores[name] = val;
        }

        public void SetParameterValue(int index, object val)
        {
            lstValores[DataDefinition.ParameterFields[index].Name] = val;
        }

        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            Export(new ExportOptions
            {
                ExportDestinationType = ExportDestinationType.DiskFile,
                ExportFormatType = formatType,
                ExportDestinationOptions = new DiskFileDestinationOptions { DiskFileName = fileName }
            });
        }

        /// <summary>
        /// Grava o relatório (título e valores dos parâmetros) no arquivo e formato pedidos.
        /// </summary>
        public void Export(ExportOptions options)
        {
            // No data is fetched: cSql and the logon details are never used. The output holds only
            // the title and one "name: value" line per parameter, whereas Crystal fills the report
            // from its data source.
            var linhas = new List<string> { cTitulo };
            foreach (var parametro in DataDefinition.ParameterFields)
            {
                object valor;
                // A parameter with neither a set value nor an initial value throws
                // InvalidOperationException here, whereas Crystal raises
                // ParameterFieldCurrentValueException.
                if (!lstValores.TryGetValue(parametro.Name, out valor) && (valor = parametro.InitialValue) == null)
                {
                    throw new InvalidOperationException("Missing parameter values: " + parametro.Name);
                }
                linhas.Add(parametro.Name + ": " + valor);
            }

            string arquivo = ((DiskFileDestinationOptions)options.ExportDestinationOptions).DiskFileName;
            if (options.ExportFormatType == ExportFormatType.CharacterSeparatedValues)
            {
                var csv = options.ExportFormatOptions as CharacterSeparatedValuesFormatOptions ?? new CharacterSeparatedValuesFormatOptions { Delimiter = "\"", SeparatorText = "," };
                File.WriteAllText(arquivo, string.Join(csv.SeparatorText, linhas.Select(x => csv.Delimiter + x + csv.Delimiter)), Encoding.UTF8);
            }
            else if (options.ExportFormatType == ExportFormatType.PortableDocFormat)
            {
                File.WriteAllBytes(arquivo, Pdf(linhas));
            }
            else
            {
                // Only PDF and CSV are written, and any other format throws, although Crystal
                // exports many more.
                throw new NotSupportedException("Formato de exportação não suportado: " + options.ExportFormatType);
            }
        }

        void ISCRRowsetController.GetSQLStatement(GroupPath groupPath, out string sql)
        {
            sql = cSql ?? "";
        }

        public void Close()
        {
            // Only the set parameter values are cleared; the title, SQL and definitions stay
            // loaded, while Crystal's Close unloads the report.
            lstValores.Clear();
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// PDF de uma página com uma linha de texto por item (também o do substituto do WebRPT).
        /// </summary>
        public static byte[] Pdf(List<string> pLinhas)
        {
            var latin1 = Encoding.GetEncoding("iso-8859-1");
            string texto = "BT /F1 12 Tf 50 800 Td 16 TL " + string.Concat(pLinhas.Select(x => "(" + x.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") ' ")) + "ET";
            var objetos = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + latin1.GetByteCount(texto) + " >>\nstream\n" + texto + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var posicoes = new List<int>();
            for (int i = 0; i < objetos.Length; i++)
            {
                posicoes.Add(latin1.GetByteCount(pdf.ToString()));
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objetos[i]).Append("\nendobj\n");
            }
            int xref = latin1.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 ").Append(objetos.Length + 1).Append("\n0000000000 65535 f \n");
            posicoes.ForEach(x => pdf.Append(x.ToString("D10")).Append(" 00000 n \n"));
            pdf.Append("trailer\n<< /Size ").Append(objetos.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return latin1.GetBytes(pdf.ToString());
        }
    }

    public class ParameterFieldDefinitions : List<ParameterFieldDefinition>
    {
    }

    public class ParameterFieldDefinition : ISCRParameterField
    {
        public string Name { get; set; }
        public string ReportName { get; set; } = "";
        public string PromptText { get; set; }
        public ParameterValueKind ParameterValueKind { get; set; }
        public List<ParameterDiscreteValue> DefaultValues { get; } = new List<ParameterDiscreteValue>();
        internal object InitialValue { get; set; }

        IList<object> ISCRParameterField.InitialValues
        {
            get { return InitialValue == null ? null : new List<object> { new ParameterFieldDiscreteValue { Value = InitialValue } }; }
        }
    }

    public class DataDefinition
    {
        public ParameterFieldDefinitions ParameterFields { get; } = new ParameterFieldDefinitions();
    }
}
