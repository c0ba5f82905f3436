using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.RPT
{
    /// <summary>
    /// Solicitação de RPT.svc/Imprimir e /download: um ou mais relatórios com seus parâmetros.
    /// </summary>
    public class SolicitacaoImpressao
    {
        public List<RPT> rpts { get; set; } = new List<RPT>();
        public bool? retornarArquivo { get; set; }
    }

    /// <summary>
    /// Relatório a gerar: a versão (idRelatorioUpload) ou a última versão de idRelatorio.
    /// </summary>
    public class RPT
    {
        public long idRelatorio { get; set; }
        public long idRelatorioUpload { get; set; }
        public string nomeArquivoPDF { get; set; }
        public tipoGeracao tipoArquivo { get; set; }
        public ConexaoBancoDados conexaoBancoDados { get; set; }
        public List<Parametro> parametros { get; set; } = new List<Parametro>();
    }

    public class Parametro
    {
        public string nome { get; set; }
        public string valor { get; set; }
    }

    /// <summary>
    /// Conexão ODBC do relatório; quando incompleta é usada a ConnDB.
    /// </summary>
    public class ConexaoBancoDados
    {
        public string servidor { get; set; }
        public string porta { get; set; }
        public string banco { get; set; }
        public string usuario { get; set; }
        public string senha { get; set; }
    }

    public enum tipoGeracao
    {
        pdf = 0,
        csv = 1
    }
}
