/*
 * Driver data sent with a trip. The expiry date, vencimento, is plain text and is not parsed here.
 */
namespace Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma
{
    public class Condutor
    {
        public string documento_identificador { get; set; }
        public string nome { get; set; }
        public string usuario { get; set; }
        public string cnh { get; set; }
        public string vencimento { get; set; }
    }
}
