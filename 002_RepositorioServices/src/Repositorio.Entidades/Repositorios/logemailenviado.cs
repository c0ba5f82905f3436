/*
 * Logs one e-mail per long sequencia. The row holds the document it concerns (grupo, empresa,
 * nullable filial to serie, numerosequencia and identificadordocumento), recipients, reply
 * address, title, body, priority, user, and situacao and type codes.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class logemailenviado
    {
        [Key]
        public long sequencia { get; set; }
        public DateTime dtinc { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        /// <summary>
        /// These four are nullable, so a log entry can name only grupo and empresa.
        /// </summary>
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public int? diferenciadornumero { get; set; }
        public int? serie { get; set; }
        public long numerosequencia { get; set; }
        public string cnpjcpfcodigo { get; set; }
        public string emailsdestinatarios { get; set; }
        public string emailretorno { get; set; }
        public string titulo { get; set; }
        public string texto { get; set; }
        public int prioridade { get; set; }
        public int usuarioinclusao { get; set; }
        /// <summary>
        /// Nullable, so null means no send date has been recorded, while dtinc always holds a
        /// value.
        /// </summary>
        public DateTime? dtenvio { get; set; }
        public int situacao { get; set; }
        public int tipoemail { get; set; }
        public int tipodocumento { get; set; }
        public string identificadordocumento { get; set; }
        /// <summary>
        /// finalidadeemail is a short, unlike the int codes above.
        /// </summary>
        public short finalidadeemail { get; set; }
    }
}
