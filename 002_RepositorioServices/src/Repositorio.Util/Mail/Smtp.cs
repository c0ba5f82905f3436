/*
 * Sends e-mail over SMTP with MailKit, keeping one SmtpClient for the object's whole life. Calls
 * go in order: optionally set SslProtocols, then connect, then login, then envia once or more,
 * then Dispose, which disconnects. envia builds a MimeMessage from an EmailSend and reports any
 * failure in the EmailResponse it returns instead of throwing.
 */
using System;
using System.Linq;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using Repositorio.DAL.Parametros;

namespace Repositorio.Util.Mail
{
    /// <summary>
    /// Envio de e-mail por SMTP (MailKit): conecta, autentica e envia a mensagem montada de um EmailSend.
    /// </summary>
    public class Smtp : IDisposable
    {
        /// <summary>
        /// Shared by connect, login, envia and Dispose, so connect must run before login and envia.
        /// </summary>
        private readonly SmtpClient cliente = new SmtpClient();

        /// <summary>
        /// Left at its default, None, it leaves the client's own protocol choice untouched (see
        /// connect).
        /// </summary>
        public System.Security.Authentication.SslProtocols SslProtocols { get; set; }

        public bool emailValido(string pEmail)
        {
            MailboxAddress endereco;
            return !string.IsNullOrWhiteSpace(pEmail) && MailboxAddress.TryParse(pEmail, out endereco) && endereco.Address.Contains("@");
        }

        /// <param name="pSsl">Conexão segura (SSL no 465, STARTTLS nas outras portas).</param>
        /// <param name="pAceitarCertificadoInvalido">Aceita o certificado do servidor sem validar.</param>
        public void connect(string pServidorsmtp, string pServidorsmtpporta, bool pSsl, bool pAceitarCertificadoInvalido)
        {
            // The client's protocols are overridden only when the caller set something other than
            // None.
            if (SslProtocols != System.Security.Authentication.SslProtocols.None)
            {
                cliente.SslProtocols = SslProtocols;
            }
            if (pAceitarCertificadoInvalido)
            {
                // The callback returns true, so any server certificate is accepted whatever its
                // chain errors.
                cliente.ServerCertificateValidationCallback = (remetente, certificado, cadeia, erros) => true;
            }
            // The port arrives as text: a non-numeric value throws FormatException, and null
            // converts to 0; with pSsl false no TLS is negotiated.
            cliente.Connect(pServidorsmtp, Convert.ToInt32(pServidorsmtpporta), pSsl ? SecureSocketOptions.Auto : SecureSocketOptions.None);
        }

        /// <param name="pAutenticar">Autentica com usuário e senha antes de enviar.</param>
        /// <param name="pSomenteSeOferecido">Autentica só quando o servidor oferece autenticação.</param>
        public void login(string pUsuario, string pSenha, bool pAutenticar, bool pSomenteSeOferecido)
        {
            // Capabilities are known only after connect, so login must follow it; with pAutenticar
            // and pSomenteSeOferecido both true and a server that offers no authentication, the
            // call does nothing.
            if (pAutenticar && (!pSomenteSeOferecido || cliente.Capabilities.HasFlag(SmtpCapabilities.Authentication)))
            {
                cliente.Authenticate(pUsuario, pSenha);
            }
        }

        public EmailResponse envia(EmailSend pParametros)
        {
            var resposta = new EmailResponse();
            try
            {
                // retornarPara becomes the sender only when allowed and valid; otherwise remetente
                // is used, and retornarPara still goes to Reply-To below.
                string remetente = pParametros.permitirEmailRetornoComoRemetente && emailValido(pParametros.retornarPara) ? pParametros.retornarPara : pParametros.remetente;
                // Without this check an invalid sender makes MailboxAddress.Parse throw, and the
                // catch reports that exception's message instead.
                if (pParametros.verificarEmailRemetente && !emailValido(remetente))
                {
                    resposta.erro = true;
                    resposta.mensagem = string.Format("E-mail do remetente inválido: {0}.", remetente);
                    return resposta;
                }

                var mensagem = new MimeMessage();
                mensagem.From.Add(MailboxAddress.Parse(remetente));
                // Any malformed address in these lists makes Parse throw, so the whole send fails
                // through the catch.
                Enderecos(pParametros.destinatario).ForEach(mensagem.To.Add);
                Enderecos(pParametros.copia).ForEach(mensagem.Cc.Add);
                Enderecos(pParametros.copiaOculta).ForEach(mensagem.Bcc.Add);
                Enderecos(pParametros.retornarPara).ForEach(mensagem.ReplyTo.Add);
                mensagem.Subject = pParametros.titulo;
                // Only prioridade 1 gives Urgent; any other value gives Normal.
                mensagem.Priority = pParametros.prioridade == 1 ? MessagePriority.Urgent : MessagePriority.Normal;

                var corpo = new BodyBuilder();
                if (pParametros.IsCorpoEmailHtml)
                {
                    corpo.HtmlBody = pParametros.corpoEmail;
                    if (pParametros.logoEmpresa != null)
                    {
                        // The logo is embedded only in HTML bodies, under content id
                        // "logoEmpresa", for the HTML to reference.
                        corpo.LinkedResources.Add("logoEmpresa.png", pParametros.logoEmpresa).ContentId = "logoEmpresa";
                    }
                }
                else
                {
                    corpo.TextBody = pParametros.corpoEmail;
                }
                // A null attachment dictionary means no attachments; each key is the file name and
                // each value its content.
                foreach (var anexo in pParametros.anexos ?? new System.Collections.Generic.Dictionary<string, byte[]>())
                {
                    corpo.Attachments.Add(anexo.Key, anexo.Value);
                }
                mensagem.Body = corpo.ToMessageBody();
                if (pParametros.corpoEmailEncoding != null)
                {
                    // Each text part is rewritten in the requested charset, keeping its text.
                    foreach (var parte in mensagem.BodyParts.OfType<TextPart>())
                    {
                        parte.SetText(pParametros.corpoEmailEncoding, parte.Text);
                    }
                }

                cliente.Send(mensagem);
                // The id is the one MimeMessage generated when the message was created.
                resposta.idMensagem = mensagem.MessageId;
            }
            catch (Exception ex)
            {
                resposta.erro = true;
                resposta.mensagem = ex.Message;
            }
            return resposta;
        }

        public void Dispose()
        {
            // Disconnecting only when connected lets Dispose run even if connect never succeeded.
            if (cliente.IsConnected)
            {
                cliente.Disconnect(true);
            }
            cliente.Dispose();
        }

        private static System.Collections.Generic.List<MailboxAddress> Enderecos(string pLista)
        {
            return (pLista ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => MailboxAddress.Parse(x.Trim())).ToList();
        }
    }
}
