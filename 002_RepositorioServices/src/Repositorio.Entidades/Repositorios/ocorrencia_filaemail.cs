using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class ocorrencia_filaemail
    {
        [Key]
        public long id { get; set; }
        public int situacaoemail { get; set; }
        public DateTime dtinc { get; set; }
        [NotMapped]
        public object grupo { get; set; }
        [NotMapped]
        public object empresa { get; set; }
        [NotMapped]
        public object ocorrencia { get; set; }
        public string tipodocumentoorigem { get; set; }
        public string emailconteudo { get; set; }
        public string emailassunto { get; set; }
        public int filialdocumentoorigem { get; set; }
        public int unidadedocumentoorigem { get; set; }
        public int diferenciadornumerodocumentoorigem { get; set; }
        public int seriedocumentoorigem { get; set; }
        public DateTime? dtemissaodocumentoorigem { get; set; }
        public long numerosequenciadocumentoorigem { get; set; }
        public string emaildestinatario { get; set; }
        public string emailretorno { get; set; }
        public string emailcopiaoculta { get; set; }
        public string emailcopia { get; set; }
        public int enviarcomprovante { get; set; }
        public int compactararquivo { get; set; }
        public long? idexportacaoarquivo { get; set; }
        public string logenvio { get; set; }
        [NotMapped]
        public object grupodocumentoorigem { get; set; }
        [NotMapped]
        public object empresadocumentoorigem { get; set; }
        public string cnpjcpfcodigoemissordocumentoorigem { get; set; }
        public string filialdigitadodocumentoorigem { get; set; }
        public string unidadedigitadodocumentoorigem { get; set; }
        public string sequenciadocumentoorigem { get; set; }
        public string grupomanifesto { get; set; }
        public string empresamanifesto { get; set; }
        public string filialmanifesto { get; set; }
        public string unidademanifesto { get; set; }
        public string diferenciadornumeromanifesto { get; set; }
        public string seriemanifesto { get; set; }
        public long? numerosequenciamanifesto { get; set; }
        [NotMapped]
        public object numeronotafiscaldocumentoorigem { get; set; }
        public int? dtocorrencia { get; set; }
    }
}
