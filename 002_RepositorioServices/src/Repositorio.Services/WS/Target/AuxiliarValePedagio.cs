using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using System.Xml;
using Repositorio.Entidades;
using System.Net.NetworkInformation;

namespace Repositorio.Services.WS.Target
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public class BuscaCompraValePedagioResponse
    {
        private ErroResponse erroField;

        private string tipoCompraField;

        private int idCompraField;

        private bool idCompraFieldSpecified;

        private System.DateTime dataHoraCompraField;

        private bool dataHoraCompraFieldSpecified;

        private System.Nullable<System.DateTime> dataHoraCargaConfirmacaoField;

        private bool dataHoraCargaConfirmacaoFieldSpecified;

        private string tagOuCartaoField;

        private decimal valorField;

        private bool valorFieldSpecified;

        private string cIOTField;

        private bool varejoField;

        private bool varejoFieldSpecified;

        private string nomePortadorField;

        private string origemCompraField;

        private bool podeEmitirReciboField;

        private bool podeEmitirReciboFieldSpecified;

        private bool podeCarregarField;

        private bool podeCarregarFieldSpecified;

        private System.Nullable<int> idStatusCompraValePedagioField;

        private bool idStatusCompraValePedagioFieldSpecified;

        private string origemCargaField;

        private System.Nullable<int> idOperacaoTransporteField;

        private bool idOperacaoTransporteFieldSpecified;

        private string documentoRelacionadoField;

        private string nomeFantasiaField;

        private string cPFCondutorField;

        private bool podeCancelarCompraField;

        private bool podeCancelarCompraFieldSpecified;

        private string usuarioCompradorField;

        private string nomeRotaField;

        private System.Nullable<int> idRotaField;

        private bool idRotaFieldSpecified;

        private System.Nullable<bool> simplesField;

        private bool simplesFieldSpecified;

        private string numeroReciboField;

        private string idIntegradorField;

        private System.Nullable<decimal> saldoAnteriorCartaoField;

        private bool saldoAnteriorCartaoFieldSpecified;

        private System.Nullable<decimal> saldoPosteriorCartaoField;

        private bool saldoPosteriorCartaoFieldSpecified;

        private System.Nullable<decimal> valorCarregadoCartaoField;

        private bool valorCarregadoCartaoFieldSpecified;

        private string motoristaNomeField;
        private string motoristaCPFField;
        private string motoristaRNTRCField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public ErroResponse Erro
        {
            get
            {
                return this.erroField;
            }
            set
            {
                this.erroField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string TipoCompra
        {
            get
            {
                return this.tipoCompraField;
            }
            set
            {
                this.tipoCompraField = value;
            }
        }

        public int IdCompra
        {
            get
            {
                return this.idCompraField;
            }
            set
            {
                this.idCompraField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdCompraSpecified
        {
            get
            {
                return this.idCompraFieldSpecified;
            }
            set
            {
                this.idCompraFieldSpecified = value;
            }
        }

        public System.DateTime DataHoraCompra
        {
            get
            {
                return this.dataHoraCompraField;
            }
            set
            {
                this.dataHoraCompraField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataHoraCompraSpecified
        {
            get
            {
                return this.dataHoraCompraFieldSpecified;
            }
            set
            {
                this.dataHoraCompraFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> DataHoraCargaConfirmacao
        {
            get
            {
                return this.dataHoraCargaConfirmacaoField;
            }
            set
            {
                this.dataHoraCargaConfirmacaoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataHoraCargaConfirmacaoSpecified
        {
            get
            {
                return this.dataHoraCargaConfirmacaoFieldSpecified;
            }
            set
            {
                this.dataHoraCargaConfirmacaoFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string TagOuCartao
        {
            get
            {
                return this.tagOuCartaoField;
            }
            set
            {
                this.tagOuCartaoField = value;
            }
        }

        public decimal Valor
        {
            get
            {
                return this.valorField;
            }
            set
            {
                this.valorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorSpecified
        {
            get
            {
                return this.valorFieldSpecified;
            }
            set
            {
                this.valorFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string CIOT
        {
            get
            {
                return this.cIOTField;
            }
            set
            {
                this.cIOTField = value;
            }
        }

        public bool Varejo
        {
            get
            {
                return this.varejoField;
            }
            set
            {
                this.varejoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VarejoSpecified
        {
            get
            {
                return this.varejoFieldSpecified;
            }
            set
            {
                this.varejoFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string NomePortador
        {
            get
            {
                return this.nomePortadorField;
            }
            set
            {
                this.nomePortadorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string OrigemCompra
        {
            get
            {
                return this.origemCompraField;
            }
            set
            {
                this.origemCompraField = value;
            }
        }

        public bool PodeEmitirRecibo
        {
            get
            {
                return this.podeEmitirReciboField;
            }
            set
            {
                this.podeEmitirReciboField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PodeEmitirReciboSpecified
        {
            get
            {
                return this.podeEmitirReciboFieldSpecified;
            }
            set
            {
                this.podeEmitirReciboFieldSpecified = value;
            }
        }

        public bool PodeCarregar
        {
            get
            {
                return this.podeCarregarField;
            }
            set
            {
                this.podeCarregarField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PodeCarregarSpecified
        {
            get
            {
                return this.podeCarregarFieldSpecified;
            }
            set
            {
                this.podeCarregarFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> IdStatusCompraValePedagio
        {
            get
            {
                return this.idStatusCompraValePedagioField;
            }
            set
            {
                this.idStatusCompraValePedagioField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdStatusCompraValePedagioSpecified
        {
            get
            {
                return this.idStatusCompraValePedagioFieldSpecified;
            }
            set
            {
                this.idStatusCompraValePedagioFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string OrigemCarga
        {
            get
            {
                return this.origemCargaField;
            }
            set
            {
                this.origemCargaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> IdOperacaoTransporte
        {
            get
            {
                return this.idOperacaoTransporteField;
            }
            set
            {
                this.idOperacaoTransporteField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdOperacaoTransporteSpecified
        {
            get
            {
                return this.idOperacaoTransporteFieldSpecified;
            }
            set
            {
                this.idOperacaoTransporteFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string DocumentoRelacionado
        {
            get
            {
                return this.documentoRelacionadoField;
            }
            set
            {
                this.documentoRelacionadoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string NomeFantasia
        {
            get
            {
                return this.nomeFantasiaField;
            }
            set
            {
                this.nomeFantasiaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string CPFCondutor
        {
            get
            {
                return this.cPFCondutorField;
            }
            set
            {
                this.cPFCondutorField = value;
            }
        }

        public bool PodeCancelarCompra
        {
            get
            {
                return this.podeCancelarCompraField;
            }
            set
            {
                this.podeCancelarCompraField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PodeCancelarCompraSpecified
        {
            get
            {
                return this.podeCancelarCompraFieldSpecified;
            }
            set
            {
                this.podeCancelarCompraFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string UsuarioComprador
        {
            get
            {
                return this.usuarioCompradorField;
            }
            set
            {
                this.usuarioCompradorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string NomeRota
        {
            get
            {
                return this.nomeRotaField;
            }
            set
            {
                this.nomeRotaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> IdRota
        {
            get
            {
                return this.idRotaField;
            }
            set
            {
                this.idRotaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdRotaSpecified
        {
            get
            {
                return this.idRotaFieldSpecified;
            }
            set
            {
                this.idRotaFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<bool> Simples
        {
            get
            {
                return this.simplesField;
            }
            set
            {
                this.simplesField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SimplesSpecified
        {
            get
            {
                return this.simplesFieldSpecified;
            }
            set
            {
                this.simplesFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string NumeroRecibo
        {
            get
            {
                return this.numeroReciboField;
            }
            set
            {
                this.numeroReciboField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string IdIntegrador
        {
            get
            {
                return this.idIntegradorField;
            }
            set
            {
                this.idIntegradorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> SaldoAnteriorCartao
        {
            get
            {
                return this.saldoAnteriorCartaoField;
            }
            set
            {
                this.saldoAnteriorCartaoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SaldoAnteriorCartaoSpecified
        {
            get
            {
                return this.saldoAnteriorCartaoFieldSpecified;
            }
            set
            {
                this.saldoAnteriorCartaoFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> SaldoPosteriorCartao
        {
            get
            {
                return this.saldoPosteriorCartaoField;
            }
            set
            {
                this.saldoPosteriorCartaoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SaldoPosteriorCartaoSpecified
        {
            get
            {
                return this.saldoPosteriorCartaoFieldSpecified;
            }
            set
            {
                this.saldoPosteriorCartaoFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> ValorCarregadoCartao
        {
            get
            {
                return this.valorCarregadoCartaoField;
            }
            set
            {
                this.valorCarregadoCartaoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCarregadoCartaoSpecified
        {
            get
            {
                return this.valorCarregadoCartaoFieldSpecified;
            }
            set
            {
                this.valorCarregadoCartaoFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string MotoristaNome
        {
            get
            {
                return this.motoristaNomeField;
            }
            set
            {
                this.motoristaNomeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string MotoristaCPF
        {
            get
            {
                return this.motoristaCPFField;
            }
            set
            {
                this.motoristaCPFField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string MotoristaRNTRC
        {
            get
            {
                return this.motoristaRNTRCField;
            }
            set
            {
                this.motoristaRNTRCField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public class ResultadoPaginadoBuscaCompraValePedagioResponse
    {
        private ErroResponse erroField;

        private BuscaCompraValePedagioResponse[] itensField;

        private int numeroPaginaField;

        private bool numeroPaginaFieldSpecified;

        private int quantidadeItensPorPaginaField;

        private bool quantidadeItensPorPaginaFieldSpecified;

        private int quantidadeTotalItensField;

        private bool quantidadeTotalItensFieldSpecified;

        private int quantidadeTotalPaginasField;

        private bool quantidadeTotalPaginasFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public ErroResponse Erro
        {
            get
            {
                return this.erroField;
            }
            set
            {
                this.erroField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable = true)]
        public BuscaCompraValePedagioResponse[] Itens
        {
            get
            {
                return this.itensField;
            }
            set
            {
                this.itensField = value;
            }
        }

        public int NumeroPagina
        {
            get
            {
                return this.numeroPaginaField;
            }
            set
            {
                this.numeroPaginaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumeroPaginaSpecified
        {
            get
            {
                return this.numeroPaginaFieldSpecified;
            }
            set
            {
                this.numeroPaginaFieldSpecified = value;
            }
        }

        public int QuantidadeItensPorPagina
        {
            get
            {
                return this.quantidadeItensPorPaginaField;
            }
            set
            {
                this.quantidadeItensPorPaginaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeItensPorPaginaSpecified
        {
            get
            {
                return this.quantidadeItensPorPaginaFieldSpecified;
            }
            set
            {
                this.quantidadeItensPorPaginaFieldSpecified = value;
            }
        }

        public int QuantidadeTotalItens
        {
            get
            {
                return this.quantidadeTotalItensField;
            }
            set
            {
                this.quantidadeTotalItensField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeTotalItensSpecified
        {
            get
            {
                return this.quantidadeTotalItensFieldSpecified;
            }
            set
            {
                this.quantidadeTotalItensFieldSpecified = value;
            }
        }

        public int QuantidadeTotalPaginas
        {
            get
            {
                return this.quantidadeTotalPaginasField;
            }
            set
            {
                this.quantidadeTotalPaginasField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeTotalPaginasSpecified
        {
            get
            {
                return this.quantidadeTotalPaginasFieldSpecified;
            }
            set
            {
                this.quantidadeTotalPaginasFieldSpecified = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public class BuscaCompraValePedagioRequest
    {
        private System.Nullable<int> idStatusValePedagioField;

        private bool idStatusValePedagioFieldSpecified;

        private int quantidadeItensPorPaginaField;

        private bool quantidadeItensPorPaginaFieldSpecified;

        private int numeroPaginaField;

        private bool numeroPaginaFieldSpecified;

        private int idModoCompraValePedagioField;

        private bool idModoCompraValePedagioFieldSpecified;

        private System.Nullable<System.DateTime> dataInicioPeriodoField;

        private bool dataInicioPeriodoFieldSpecified;

        private System.Nullable<System.DateTime> dataFimPeriodoField;

        private bool dataFimPeriodoFieldSpecified;

        private System.Nullable<int> idCompraValePedagioField;

        private bool idCompraValePedagioFieldSpecified;

        private string idIntegradorField;

        private System.Nullable<int> tipoBuscaUnitariaField;

        private bool tipoBuscaUnitariaFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> IdStatusValePedagio
        {
            get
            {
                return this.idStatusValePedagioField;
            }
            set
            {
                this.idStatusValePedagioField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdStatusValePedagioSpecified
        {
            get
            {
                return this.idStatusValePedagioFieldSpecified;
            }
            set
            {
                this.idStatusValePedagioFieldSpecified = value;
            }
        }

        public int QuantidadeItensPorPagina
        {
            get
            {
                return this.quantidadeItensPorPaginaField;
            }
            set
            {
                this.quantidadeItensPorPaginaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeItensPorPaginaSpecified
        {
            get
            {
                return this.quantidadeItensPorPaginaFieldSpecified;
            }
            set
            {
                this.quantidadeItensPorPaginaFieldSpecified = value;
            }
        }

        public int NumeroPagina
        {
            get
            {
                return this.numeroPaginaField;
            }
            set
            {
                this.numeroPaginaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumeroPaginaSpecified
        {
            get
            {
                return this.numeroPaginaFieldSpecified;
            }
            set
            {
                this.numeroPaginaFieldSpecified = value;
            }
        }

        public int IdModoCompraValePedagio
        {
            get
            {
                return this.idModoCompraValePedagioField;
            }
            set
            {
                this.idModoCompraValePedagioField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdModoCompraValePedagioSpecified
        {
            get
            {
                return this.idModoCompraValePedagioFieldSpecified;
            }
            set
            {
                this.idModoCompraValePedagioFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> DataInicioPeriodo
        {
            get
            {
                return this.dataInicioPeriodoField;
            }
            set
            {
                this.dataInicioPeriodoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataInicioPeriodoSpecified
        {
            get
            {
                return this.dataInicioPeriodoFieldSpecified;
            }
            set
            {
                this.dataInicioPeriodoFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> DataFimPeriodo
        {
            get
            {
                return this.dataFimPeriodoField;
            }
            set
            {
                this.dataFimPeriodoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataFimPeriodoSpecified
        {
            get
            {
                return this.dataFimPeriodoFieldSpecified;
            }
            set
            {
                this.dataFimPeriodoFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> IdCompraValePedagio
        {
            get
            {
                return this.idCompraValePedagioField;
            }
            set
            {
                this.idCompraValePedagioField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdCompraValePedagioSpecified
        {
            get
            {
                return this.idCompraValePedagioFieldSpecified;
            }
            set
            {
                this.idCompraValePedagioFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string IdIntegrador
        {
            get
            {
                return this.idIntegradorField;
            }
            set
            {
                this.idIntegradorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> TipoBuscaUnitaria
        {
            get
            {
                return this.tipoBuscaUnitariaField;
            }
            set
            {
                this.tipoBuscaUnitariaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoBuscaUnitariaSpecified
        {
            get
            {
                return this.tipoBuscaUnitariaFieldSpecified;
            }
            set
            {
                this.tipoBuscaUnitariaFieldSpecified = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public class BuscaCombustivelAvulsoCartaoResponse
    {
        private ErroResponse erroField;

        private System.DateTime dataCompraField;

        private bool dataCompraFieldSpecified;

        private string numeroCartaoField;

        private decimal valorField;

        private bool valorFieldSpecified;

        private string comentarioField;

        private string situacaoTransacaoField;

        private string itemFinanceiroField;

        private string numeroDocumentoEmbarqueField;

        private string placaField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public ErroResponse Erro
        {
            get
            {
                return this.erroField;
            }
            set
            {
                this.erroField = value;
            }
        }

        public System.DateTime DataCompra
        {
            get
            {
                return this.dataCompraField;
            }
            set
            {
                this.dataCompraField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataCompraSpecified
        {
            get
            {
                return this.dataCompraFieldSpecified;
            }
            set
            {
                this.dataCompraFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string NumeroCartao
        {
            get
            {
                return this.numeroCartaoField;
            }
            set
            {
                this.numeroCartaoField = value;
            }
        }

        public decimal Valor
        {
            get
            {
                return this.valorField;
            }
            set
            {
                this.valorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorSpecified
        {
            get
            {
                return this.valorFieldSpecified;
            }
            set
            {
                this.valorFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string Comentario
        {
            get
            {
                return this.comentarioField;
            }
            set
            {
                this.comentarioField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string SituacaoTransacao
        {
            get
            {
                return this.situacaoTransacaoField;
            }
            set
            {
                this.situacaoTransacaoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string ItemFinanceiro
        {
            get
            {
                return this.itemFinanceiroField;
            }
            set
            {
                this.itemFinanceiroField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string NumeroDocumentoEmbarque
        {
            get
            {
                return this.numeroDocumentoEmbarqueField;
            }
            set
            {
                this.numeroDocumentoEmbarqueField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string Placa
        {
            get
            {
                return this.placaField;
            }
            set
            {
                this.placaField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public class ResultadoPaginadoBuscaCombustivelAvulsoCartaoResponse
    {
        private ErroResponse erroField;

        private BuscaCombustivelAvulsoCartaoResponse[] itensField;

        private int numeroPaginaField;

        private bool numeroPaginaFieldSpecified;

        private int quantidadeItensPorPaginaField;

        private bool quantidadeItensPorPaginaFieldSpecified;

        private int quantidadeTotalItensField;

        private bool quantidadeTotalItensFieldSpecified;

        private int quantidadeTotalPaginasField;

        private bool quantidadeTotalPaginasFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public ErroResponse Erro
        {
            get
            {
                return this.erroField;
            }
            set
            {
                this.erroField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable = true)]
        public BuscaCombustivelAvulsoCartaoResponse[] Itens
        {
            get
            {
                return this.itensField;
            }
            set
            {
                this.itensField = value;
            }
        }

        public int NumeroPagina
        {
            get
            {
                return this.numeroPaginaField;
            }
            set
            {
                this.numeroPaginaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumeroPaginaSpecified
        {
            get
            {
                return this.numeroPaginaFieldSpecified;
            }
            set
            {
                this.numeroPaginaFieldSpecified = value;
            }
        }

        public int QuantidadeItensPorPagina
        {
            get
            {
                return this.quantidadeItensPorPaginaField;
            }
            set
            {
                this.quantidadeItensPorPaginaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeItensPorPaginaSpecified
        {
            get
            {
                return this.quantidadeItensPorPaginaFieldSpecified;
            }
            set
            {
                this.quantidadeItensPorPaginaFieldSpecified = value;
            }
        }

        public int QuantidadeTotalItens
        {
            get
            {
                return this.quantidadeTotalItensField;
            }
            set
            {
                this.quantidadeTotalItensField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeTotalItensSpecified
        {
            get
            {
                return this.quantidadeTotalItensFieldSpecified;
            }
            set
            {
                this.quantidadeTotalItensFieldSpecified = value;
            }
        }

        public int QuantidadeTotalPaginas
        {
            get
            {
                return this.quantidadeTotalPaginasField;
            }
            set
            {
                this.quantidadeTotalPaginasField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeTotalPaginasSpecified
        {
            get
            {
                return this.quantidadeTotalPaginasFieldSpecified;
            }
            set
            {
                this.quantidadeTotalPaginasFieldSpecified = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public class BuscaCombustivelAvulsoCartaoRequest
    {
        private int quantidadeItensPorPaginaField;
        private bool quantidadeItensPorPaginaFieldSpecified;
        private int numeroPaginaField;
        private bool numeroPaginaFieldSpecified;
        private System.Nullable<System.DateTime> dataInicioPeriodoField;
        private bool dataInicioPeriodoFieldSpecified;
        private System.Nullable<System.DateTime> dataFimPeriodoField;
        private bool dataFimPeriodoFieldSpecified;
        private System.Nullable<int> idTransacaoField;
        private bool idTransacaoFieldSpecified;

        public int QuantidadeItensPorPagina
        {
            get
            {
                return this.quantidadeItensPorPaginaField;
            }
            set
            {
                this.quantidadeItensPorPaginaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeItensPorPaginaSpecified
        {
            get
            {
                return this.quantidadeItensPorPaginaFieldSpecified;
            }
            set
            {
                this.quantidadeItensPorPaginaFieldSpecified = value;
            }
        }

        public int NumeroPagina
        {
            get
            {
                return this.numeroPaginaField;
            }
            set
            {
                this.numeroPaginaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumeroPaginaSpecified
        {
            get
            {
                return this.numeroPaginaFieldSpecified;
            }
            set
            {
                this.numeroPaginaFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> DataInicioPeriodo
        {
            get
            {
                return this.dataInicioPeriodoField;
            }
            set
            {
                this.dataInicioPeriodoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataInicioPeriodoSpecified
        {
            get
            {
                return this.dataInicioPeriodoFieldSpecified;
            }
            set
            {
                this.dataInicioPeriodoFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> DataFimPeriodo
        {
            get
            {
                return this.dataFimPeriodoField;
            }
            set
            {
                this.dataFimPeriodoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataFimPeriodoSpecified
        {
            get
            {
                return this.dataFimPeriodoFieldSpecified;
            }
            set
            {
                this.dataFimPeriodoFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> IdTransacao
        {
            get
            {
                return this.idTransacaoField;
            }
            set
            {
                this.idTransacaoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdTransacaoSpecified
        {
            get
            {
                return this.idTransacaoFieldSpecified;
            }
            set
            {
                this.idTransacaoFieldSpecified = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public class CombustivelAvulsoCartaoResponse
    {
        private ErroResponse erroField;

        private int idTransacaoCartaoField;

        private bool idTransacaoCartaoFieldSpecified;

        private System.DateTime dataHoraProcessamentoField;

        private bool dataHoraProcessamentoFieldSpecified;

        private bool processamentoOfflineField;

        private bool processamentoOfflineFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public ErroResponse Erro
        {
            get
            {
                return this.erroField;
            }
            set
            {
                this.erroField = value;
            }
        }

        public int IdTransacaoCartao
        {
            get
            {
                return this.idTransacaoCartaoField;
            }
            set
            {
                this.idTransacaoCartaoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdTransacaoCartaoSpecified
        {
            get
            {
                return this.idTransacaoCartaoFieldSpecified;
            }
            set
            {
                this.idTransacaoCartaoFieldSpecified = value;
            }
        }

        public System.DateTime DataHoraProcessamento
        {
            get
            {
                return this.dataHoraProcessamentoField;
            }
            set
            {
                this.dataHoraProcessamentoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataHoraProcessamentoSpecified
        {
            get
            {
                return this.dataHoraProcessamentoFieldSpecified;
            }
            set
            {
                this.dataHoraProcessamentoFieldSpecified = value;
            }
        }

        public bool ProcessamentoOffline
        {
            get
            {
                return this.processamentoOfflineField;
            }
            set
            {
                this.processamentoOfflineField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcessamentoOfflineSpecified
        {
            get
            {
                return this.processamentoOfflineFieldSpecified;
            }
            set
            {
                this.processamentoOfflineFieldSpecified = value;
            }
        }
    }
}
