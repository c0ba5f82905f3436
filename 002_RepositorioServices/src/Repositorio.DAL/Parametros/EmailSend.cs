/*
 * Parameter bag describing one e-mail to send: recipient, sender, copy and reply addresses,
 * subject, body with its HTML flag and encoding, and priority. It also holds attachments as a
 * string-keyed map of byte arrays, a logo stream, and two flags for checking the sender and
 * allowing the reply address as sender.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Parametros
{
    public class EmailSend
    {
        public string destinatario { get; set; }
        public string remetente { get; set; }
        public string titulo { get; set; }
        public string corpoEmail { get; set; }
        public bool IsCorpoEmailHtml { get; set; }
        public System.Text.Encoding corpoEmailEncoding { get; set; }
        public int prioridade { get; set; }
        public string copia { get; set; }
        public string copiaOculta { get; set; }
        public string retornarPara { get; set; }
        public Dictionary<string, byte[]> anexos { get; set; }
        public System.IO.Stream logoEmpresa { get; set; }
        public bool verificarEmailRemetente { get; set; }
        public bool permitirEmailRetornoComoRemetente { get; set; }
    }
}
