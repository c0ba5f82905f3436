namespace Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem
{
    /// <summary>
    /// Pedido do XML AconKN: o CT-e pela chave de acesso.
    /// </summary>
    public class RequestJson
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public string chaveacesso { get; set; }
    }
}
