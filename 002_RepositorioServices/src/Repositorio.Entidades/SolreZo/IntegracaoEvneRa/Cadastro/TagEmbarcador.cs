/*
 * One shipper for the EvneRa registration, with every field held as a string, including the
 * address number and postal code.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro
{
    public class TagEmbarcador
    {
        public string nomeEmbarcador { get; set; }
        public string cnpjEmbarcador { get; set; }
        public string razaoSocialEmbarcador { get; set; }
        /// <summary>
        /// The phone is split into DDI, DDD and number, all strings, so leading zeros are kept as
        /// typed.
        /// </summary>
        public string ddiEmbarcador { get; set; }
        public string dddEmbarcador { get; set; }
        public string celularEmbarcador { get; set; }
        public string estadoEmbarcador { get; set; }
        public string cidadeEmbarcador { get; set; }
        public string bairroEmbarcador { get; set; }
        public string enderecoEmbarcador { get; set; }
        public string numeroEmbarcador { get; set; }
        public string complementoEmbarcador { get; set; }
        public string cepEmbarcador { get; set; }
        public string nomeFantasiaEmbarcador { get; set; }
    }
}
