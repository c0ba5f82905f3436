/*
 * One email-queue document row. It holds the document type, the document key and access key, the
 * electronic-issue flag, the user, the parties' company names, and references to a CC-e and an
 * origin document. Of the key parts, only Grupo and Empresa are non-nullable.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_avaproc_filaemail
    {
        public int tipodocumento { get; set; }
        public int Grupo { get; set; }
        public int Empresa { get; set; }
        public int? Filial { get; set; }
        public int? Unidade { get; set; }
        public int? DiferenciadorNumero { get; set; }
        public int? Serie { get; set; }
        public long? NumeroSequencia { get; set; }
        public string ChaveAcesso { get; set; }
        public int EmissaoEletronica { get; set; }
        public long? CodigoUsuario { get; set; }
        public string CnpjCpfCodigoEmissor { get; set; }
        public int? tipodocumentoCCe { get; set; }
        public string FilialRazaoSocial { get; set; }
        public string RemetenteRazaoSocial { get; set; }
        public string DestinatarioRazaoSocial { get; set; }
        public string TomadorRazaoSocial { get; set; }
        public int? NumeroDocumentoCCe { get; set; }
        public string ChaveAcessoOrigem { get; set; }
        public long? NumeroSequenciaOrigem { get; set; }

        /// <summary>
        /// Has one member, Fatura = 1, for comparison with the int tipodocumento.
        /// </summary>
        public enum TipoDocumento
        {
            Fatura = 1
        }
    }
}
