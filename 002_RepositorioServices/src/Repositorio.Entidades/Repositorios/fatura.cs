using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class fatura
    {
        [Key]
        public int sequencia { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public string cliente { get; set; }
        public string grupodocumentoorigem { get; set; }
        public string empresadocumentoorigem { get; set; }
        public string filialdocumentoorigem { get; set; }
        public string unidadedocumentoorigem { get; set; }
        public string diferenciadornumerodocumentoorigem { get; set; }
        public string seriedocumentoorigem { get; set; }
        public string numerosequenciadocumentoorigem { get; set; }
        public int composicao { get; set; }
        public DateTime? dtcancelamento { get; set; }
        public long codigousuario { get; set; }
        public long nossonumero { get; set; }
        public int? banco { get; set; }
        public int? tipodocumentofaturado { get; set; }
        public int? diferenciadornumero { get; set; }
        public DateTime? dtemissao { get; set; }
        public string posicaocnab { get; set; }
        public long numero { get; set; }
        public string agencia { get; set; }
        public string conta { get; set; }
        public long codigocedente { get; set; }
        public string modalidadecobranca { get; set; }
        public DateTime? dtvencimento { get; set; }
        public decimal? valorimpressao { get; set; }
        public int diasprotesto { get; set; }
        public int valordescontosconcedidos { get; set; }
        public int valordiarioatraso { get; set; }
        public int percentualmulta { get; set; }
        public int valorportebancario { get; set; }
        public DateTime? dtdesconto { get; set; }
        public decimal? percentualjuros { get; set; }
    }
}
