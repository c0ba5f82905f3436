using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.DocumentoEmitidoTerceiro
{
    /// <summary>
    /// Cancelamentos enviados pela UpDocs: a chave de acesso e a data/hora de cada documento cancelado.
    /// </summary>
    public class DadosCancelamento
    {
        public ValidateFiscalDocument validateFiscalDocument { get; set; }
    }

    public class ValidateFiscalDocument
    {
        public List<AccessKeyInfo> accessKeyInfo { get; set; }
    }

    public class AccessKeyInfo
    {
        public string accessKey { get; set; }
        public string zValDatetime { get; set; }
    }
}
