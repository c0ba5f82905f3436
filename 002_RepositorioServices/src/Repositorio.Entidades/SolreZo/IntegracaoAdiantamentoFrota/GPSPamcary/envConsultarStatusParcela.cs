/*
 * Instalment status query for Pamcard. The contracting party, unit and client id identify the
 * request, and instalments can be given both as a single parcela and as the parcelaN list, each
 * null until assigned.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class envConsultarStatusParcela
    {
        [AtributoCampoPEF(Nome = "parcelaN")]
        public List<Parcela> parcelaN { get; set; }
        [AtributoCampoPEF(Nome = "contratante")]
        public Contratante contratante { get; set; }
        [AtributoCampoPEF(Nome = "unidade")]
        public Unidade unidade { get; set; }
        [AtributoCampoPEF(Nome = "id.cliente")]
        public long idCliente { get; set; }
        [AtributoCampoPEF(Nome = "parcela")]
        public Parcela parcela { get; set; }
    }
}
