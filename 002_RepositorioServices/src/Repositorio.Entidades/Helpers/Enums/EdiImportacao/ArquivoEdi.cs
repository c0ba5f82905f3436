using System.Collections.Generic;

namespace Repositorio.Entidades.Helpers.Enums.EdiImportacao
{
    public class ArquivoEdi
    {
        public string nomeArquivo { get; set; }
        public List<object> registros { get; set; }
        public long? idArquivoEdiImportado { get; set; }
    }
}
