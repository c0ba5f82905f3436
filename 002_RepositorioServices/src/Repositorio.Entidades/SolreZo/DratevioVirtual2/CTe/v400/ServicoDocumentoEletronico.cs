namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class ServicoDocumentoEletronico
    {
        public static ServicoDocumentoEletronico CTeStatusServico { get; set; }
        public static ServicoDocumentoEletronico CTeRecepcao { get; set; }
        public static ServicoDocumentoEletronico CTeEvento { get; set; }
        public static ServicoDocumentoEletronico CTeConsultaProtocolo { get; set; }
    }
}
