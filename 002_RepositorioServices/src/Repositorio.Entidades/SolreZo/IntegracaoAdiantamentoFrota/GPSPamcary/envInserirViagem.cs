using System;
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class envInserirViagem
    {
        public Contratante contratante { get; set; }
        public Unidade unidade { get; set; }
        public long idCliente { get; set; }
        public Contrato contrato { get; set; }
        public string veiculoPlaca { get; set; }
        public string veiculoCategoria { get; set; }
        public DateTime? dtPartida { get; set; }
        public Cidade origemCidade { get; set; }
        public Pais origemPais { get; set; }
        public Estado origemEstado { get; set; }
        public Cidade destinoCidade { get; set; }
        public Estado destinoEstado { get; set; }
        public Pais destinoPais { get; set; }
        public int DocumentoQuantidade { get; set; }
        public Pedagio pedagio { get; set; }
        public List<DocumentoViagem> documentoN { get; set; }
        public List<Parcela> parcelaN { get; set; }
        public int ParcelaQuantidade { get; set; }
        public Cartao cartao { get; set; }
        public long id { get; set; }
    }
}
