/*
 * Signs XML with XML-DSig using an X509 certificate, and computes SHA-1 digests in Base64. The
 * five-argument AssinaDocumento forwards to the six-argument one with the attribute name Id. That
 * overload signs a copy of the input and returns the copy.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Repositorio.Util
{
    /// <summary>
    /// Assinatura digital dos XML dos documentos eletrônicos (XML-DSig, padrão da SEFAZ).
    /// </summary>
    public class AssinaturaDigital : IDisposable
    {
        /// <summary>
        /// Assina o elemento filho de pTagAssinar que tem o atributo pAtributoId (RSA-SHA1, transformações
        /// enveloped e C14N) e acrescenta a Signature ao elemento pTagAssinar.
        /// </summary>
        public XmlDocument AssinaDocumento(X509Certificate2 pCertificado, string pTagAssinar, XmlDocument pXmlAssinar, TipoAssinatura pTipoAssinatura, bool p5, string pAtributoId)
        {
            // Whitespace is kept so the digest covers the text exactly as written; reloading from
            // OuterXml gives a copy, so pXmlAssinar is not changed.
            var documento = new XmlDocument { PreserveWhitespace = true };
            documento.LoadXml(pXmlAssinar.OuterXml);
            // Takes the first element with this tag name anywhere in the document; if there is
            // none, elemento is null and reading ChildNodes throws.
            var elemento = (XmlElement)documento.GetElementsByTagName(pTagAssinar)[0];
            XmlElement assinado = null;
            foreach (XmlNode filho in elemento.ChildNodes)
            {
                if (filho is XmlElement filhoElemento && filhoElemento.HasAttribute(pAtributoId))
                {
                    assinado = filhoElemento;
                    break;
                }
            }

            var assinatura = new SignedXml(documento) { SigningKey = pCertificado.PrivateKey };
            assinatura.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;
            // The reference URI is # plus the attribute's value, e.g. Id="CTe123" gives #CTe123;
            // if no direct child has the attribute, assinado is null and this line throws.
            var referencia = new Reference("#" + assinado.GetAttribute(pAtributoId)) { DigestMethod = SignedXml.XmlDsigSHA1Url };
            referencia.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            referencia.AddTransform(new XmlDsigC14NTransform());
            assinatura.AddReference(referencia);
            var chave = new KeyInfo();
            chave.AddClause(new KeyInfoX509Data(pCertificado));
            assinatura.KeyInfo = chave;
            assinatura.ComputeSignature();
            // The Signature becomes the last child of elemento, next to the signed element rather
            // than inside it.
            elemento.AppendChild(documento.ImportNode(assinatura.GetXml(), true));
            return documento;
        }

        /// <summary>
        /// Hash SHA-1 do texto em Base64.
        /// </summary>
        public static string Base64SHA1Hash(string pTexto)
        {
            using (var sha1 = SHA1.Create())
            {
                // SHA-1 yields 20 bytes, so every result is 28 Base64 characters ending in a
                // single =.
                return Convert.ToBase64String(sha1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(pTexto)));
            }
        }

        public XmlDocument AssinaDocumento(X509Certificate2 pX509Cert, string pTagAssinar, XmlDocument pXmlAssinar, TipoAssinatura asinaturaTipo, bool autoAjusta)
        {
            return AssinaDocumento(pX509Cert, pTagAssinar, pXmlAssinar, asinaturaTipo, autoAjusta, "Id");
        }

        public void Dispose()
        {
        }
    }
}
