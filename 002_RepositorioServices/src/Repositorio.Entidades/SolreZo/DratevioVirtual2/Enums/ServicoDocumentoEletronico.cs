namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.Enums
{
    /// <summary>
    /// Serviço (web service da SEFAZ) de documento eletrônico, como gravado em
    /// estado_parametrodocumentoeletronico.servicodocumentoeletronico e servicovirtualcontingencia_servico.
    /// </summary>
    public enum ServicoDocumentoEletronico
    {
        CTeRecepcao = 1,
        CTeStatusServico = 2,
        CTeConsultaProtocolo = 3,
        CTeEvento = 4
    }
}
