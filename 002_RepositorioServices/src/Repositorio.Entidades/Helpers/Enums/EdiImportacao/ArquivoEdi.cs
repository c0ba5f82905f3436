using System.Collections.Generic;

namespace Repositorio.Entidades.Helpers.Enums.EdiImportacao
{
    /// <summary>
    /// Arquivo EDI carregado pelo leiaute: os registros (linhas das tabelas) a incluir.
    /// </summary>
    public class ArquivoEdi
    {
        public string nomeArquivo { get; set; }
        public List<RegistroEDI> registros { get; set; } = new List<RegistroEDI>();
        public long? idArquivoEdiImportado { get; set; }
    }
}
