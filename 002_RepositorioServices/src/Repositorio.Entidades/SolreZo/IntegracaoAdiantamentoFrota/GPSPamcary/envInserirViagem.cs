/*
 * Trip insertion request for Pamcard, with each property tagged with the field name it maps to. It
 * carries contracting party, unit and client id, contract, vehicle, departure date, origin and
 * destination, toll options, trip documents and instalments with their counts, and the card.
 * Nested objects such as Cidade or Cartao carry their own tagged names, which are keyed under the
 * parent's name.
 */
using System;
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class envInserirViagem
    {
        [AtributoCampoPEF(Nome = "contratante")]
        public Contratante contratante { get; set; }
        [AtributoCampoPEF(Nome = "unidade")]
        public Unidade unidade { get; set; }
        [AtributoCampoPEF(Nome = "id.cliente")]
        public long idCliente { get; set; }
        [AtributoCampoPEF(Nome = "contrato")]
        public Contrato contrato { get; set; }
        /// <summary>
        /// The plate pattern wants three capitals, a digit, a capital or digit, then two digits, so
        /// ABC1234 and ABC1D23 pass while abc1234 and ABC-1234 fail.
        /// </summary>
        [AtributoCampoPEF(Nome = "veiculo.placa", ValidadorRegex = "^[A-Z]{3}[0-9][A-Z0-9][0-9]{2}$")]
        public string veiculoPlaca { get; set; }
        [AtributoCampoPEF(Nome = "veiculo.categoria")]
        public string veiculoCategoria { get; set; }
        /// <summary>
        /// dtPartida is nullable and uses the dd/MM/yyyy mask.
        /// </summary>
        [AtributoCampoPEF(Nome = "partida.data", Mascara = "dd/MM/yyyy")]
        public DateTime? dtPartida { get; set; }
        [AtributoCampoPEF(Nome = "origem.cidade")]
        public Cidade origemCidade { get; set; }
        [AtributoCampoPEF(Nome = "origem.pais")]
        public Pais origemPais { get; set; }
        [AtributoCampoPEF(Nome = "origem.estado")]
        public Estado origemEstado { get; set; }
        [AtributoCampoPEF(Nome = "destino.cidade")]
        public Cidade destinoCidade { get; set; }
        [AtributoCampoPEF(Nome = "destino.estado")]
        public Estado destinoEstado { get; set; }
        [AtributoCampoPEF(Nome = "destino.pais")]
        public Pais destinoPais { get; set; }
        /// <summary>
        /// Nothing in the class ties DocumentoQuantidade to documentoN's count, or
        /// ParcelaQuantidade to parcelaN's count, so the caller sets each count itself.
        /// </summary>
        [AtributoCampoPEF(Nome = "documento.qtde")]
        public int DocumentoQuantidade { get; set; }
        [AtributoCampoPEF(Nome = "pedagio")]
        public Pedagio pedagio { get; set; }
        [AtributoCampoPEF(Nome = "documentoN")]
        public List<DocumentoViagem> documentoN { get; set; }
        [AtributoCampoPEF(Nome = "parcelaN")]
        public List<Parcela> parcelaN { get; set; }
        [AtributoCampoPEF(Nome = "parcela.qtde")]
        public int ParcelaQuantidade { get; set; }
        [AtributoCampoPEF(Nome = "cartao")]
        public Cartao cartao { get; set; }
        /// <summary>
        /// id is a string, while idCliente is a long.
        /// </summary>
        [AtributoCampoPEF(Nome = "id")]
        public string id { get; set; }
    }
}
