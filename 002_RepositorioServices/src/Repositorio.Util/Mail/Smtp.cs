using System;

namespace Repositorio.Util.Mail
{
    public class Smtp
    {
        public System.Security.Authentication.SslProtocols SslProtocols { get; set; }

        public bool emailValido(string pNomecontaemail)
        {
            throw new NotImplementedException();
        }

        public void connect(string pServidorsmtp, string pServidorsmtpporta, bool p3, bool p4)
        {
            throw new NotImplementedException();
        }

        public void login(string pNomecontaemail, string pSenhacontaemail, bool p3, bool p4)
        {
            throw new NotImplementedException();
        }

        public EmailResponse envia(Repositorio.DAL.Parametros.EmailSend pParametros)
        {
            throw new NotImplementedException();
        }
    }
}
