/*
 * Result that Smtp.envia returns: erro and mensagem on failure, idMensagem on success.
 */
namespace Repositorio.Util.Mail
{
    public class EmailResponse
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string idMensagem { get; set; }
    }
}
