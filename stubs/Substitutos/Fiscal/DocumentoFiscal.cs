// Documentos fiscais eletrônicos (CT-e, MDF-e, NF-e) que os substitutos da Unidocs, do MultiCTe e da VBLOG entregam:
// CNPJ e chave de acesso com dígitos verificadores, e o xml autorizado de cada documento, montados pelo que foi pedido.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace Substitutos.Fiscal
{
    public static class DocumentoFiscal
    {
        private static readonly XNamespace Cte = "http://www.portalfiscal.inf.br/cte";
        private static readonly XNamespace Mdfe = "http://www.portalfiscal.inf.br/mdfe";
        private static readonly XNamespace Nfe = "http://www.portalfiscal.inf.br/nfe";

        /// <summary>
        /// CNPJ com os dígitos verificadores da base (12 dígitos).
        /// </summary>
        public static string Cnpj(string pBase)
        {
            foreach (var pesos in new[] { "543298765432", "6543298765432" })
            {
                int soma = pesos.Select((x, i) => (x - '0') * (pBase[i] - '0')).Sum();
                pBase += (soma % 11 < 2 ? 0 : 11 - soma % 11).ToString();
            }
            return pBase;
        }

        /// <summary>
        /// CNPJ válido derivado de um texto (o token de uma conta, por exemplo).
        /// </summary>
        public static string CnpjDe(string pTexto)
        {
            var hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(pTexto));
            return Cnpj(string.Concat(hash.Take(8).Select(x => (x % 10).ToString())) + "0001");
        }

        /// <summary>
        /// Chave de acesso: UF, ano e mês, CNPJ do emitente, modelo, série, número, tipo de emissão, código e dígito (módulo 11).
        /// </summary>
        public static string Chave(DateTime pEmissao, string pCnpj, int pModelo, int pSerie, int pNumero)
        {
            string chave = "35" + pEmissao.ToString("yyMM") + pCnpj + pModelo.ToString("00") + pSerie.ToString("000") + pNumero.ToString("000000000")
                + "1" + (pNumero * 7 % 100000000).ToString("00000000");
            return chave + DigitoChave(chave);
        }

        internal static string DigitoChave(string pChave)
        {
            int soma = pChave.Reverse().Select((x, i) => (x - '0') * (2 + i % 8)).Sum();
            return (soma % 11 < 2 ? 0 : 11 - soma % 11).ToString();
        }

        /// <summary>
        /// Xml autorizado (cteProc) do CT-e da chave, com a NF-e transportada.
        /// </summary>
        public static string CTe(string pChave, DateTime pEmissao, string pCnpjRemetente, string pCnpjDestinatario, string pChaveNFe)
        {
            var infCte = new XElement(Cte + "infCte", new XAttribute("Id", "CTe" + pChave), new XAttribute("versao", "3.00"),
                Ide(Cte, pChave, pEmissao, "nCT", "CT-e"),
                new XElement(Cte + "emit", new XElement(Cte + "CNPJ", pChave.Substring(6, 14)), new XElement(Cte + "xNome", "TRANSPORTADORA " + pChave.Substring(6, 14))),
                new XElement(Cte + "rem", new XElement(Cte + "CNPJ", pCnpjRemetente)),
                new XElement(Cte + "dest", new XElement(Cte + "CNPJ", pCnpjDestinatario)),
                new XElement(Cte + "infCTeNorm", new XElement(Cte + "infDoc", new XElement(Cte + "infNFe", new XElement(Cte + "chave", pChaveNFe)))));
            return Processado(Cte, "cteProc", "CTe", infCte, "protCTe", "chCTe", pChave, pEmissao);
        }

        /// <summary>
        /// Xml autorizado (mdfeProc) do MDF-e da chave, com o CT-e carregado.
        /// </summary>
        public static string MDFe(string pChave, DateTime pEmissao, string pChaveCTe)
        {
            var infMDFe = new XElement(Mdfe + "infMDFe", new XAttribute("Id", "MDFe" + pChave), new XAttribute("versao", "3.00"),
                Ide(Mdfe, pChave, pEmissao, "nMDF", "MDF-e"),
                new XElement(Mdfe + "emit", new XElement(Mdfe + "CNPJ", pChave.Substring(6, 14))),
                new XElement(Mdfe + "infDoc", new XElement(Mdfe + "infMunDescarga", new XElement(Mdfe + "infCTe", new XElement(Mdfe + "chCTe", pChaveCTe)))));
            return Processado(Mdfe, "mdfeProc", "MDFe", infMDFe, "protMDFe", "chMDFe", pChave, pEmissao);
        }

        /// <summary>
        /// Xml autorizado (nfeProc) da NF-e da chave.
        /// </summary>
        public static string NFe(string pChave, DateTime pEmissao, string pCnpjDestinatario)
        {
            var infNFe = new XElement(Nfe + "infNFe", new XAttribute("Id", "NFe" + pChave), new XAttribute("versao", "4.00"),
                Ide(Nfe, pChave, pEmissao, "nNF", "NF-e"),
                new XElement(Nfe + "emit", new XElement(Nfe + "CNPJ", pChave.Substring(6, 14))),
                new XElement(Nfe + "dest", new XElement(Nfe + "CNPJ", pCnpjDestinatario)));
            return Processado(Nfe, "nfeProc", "NFe", infNFe, "protNFe", "chNFe", pChave, pEmissao);
        }

        private static XElement Ide(XNamespace pNs, string pChave, DateTime pEmissao, string pTagNumero, string pTipo)
        {
            return new XElement(pNs + "ide", new XElement(pNs + "cUF", pChave.Substring(0, 2)), new XElement(pNs + "mod", pChave.Substring(20, 2)),
                new XElement(pNs + "serie", int.Parse(pChave.Substring(22, 3))), new XElement(pNs + pTagNumero, int.Parse(pChave.Substring(25, 9))),
                new XElement(pNs + "dhEmi", pEmissao.ToString("yyyy-MM-dd'T'HH:mm:ss-03:00")), new XElement(pNs + "natOp", "Emissão de " + pTipo));
        }

        private static string Processado(XNamespace pNs, string pRaiz, string pDocumento, XElement pInf, string pProtocolo, string pTagChave, string pChave, DateTime pEmissao)
        {
            return new XElement(pNs + pRaiz, new XAttribute("versao", pInf.Attribute("versao").Value),
                new XElement(pNs + pDocumento, pInf),
                new XElement(pNs + pProtocolo, new XElement(pNs + "infProt", new XElement(pNs + pTagChave, pChave),
                    new XElement(pNs + "dhRecbto", pEmissao.ToString("yyyy-MM-dd'T'HH:mm:ss-03:00")), new XElement(pNs + "nProt", "1" + pChave.Substring(25, 9) + "00000"),
                    new XElement(pNs + "cStat", 100)))).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Arquivo zip com os xml (nome do arquivo e conteúdo).
        /// </summary>
        public static byte[] Zip(params Tuple<string, string>[] pArquivos)
        {
            using (var fluxo = new MemoryStream())
            {
                using (var zip = new ZipArchive(fluxo, ZipArchiveMode.Create))
                {
                    foreach (var arquivo in pArquivos)
                    {
                        using (var escritor = new StreamWriter(zip.CreateEntry(arquivo.Item1).Open(), new UTF8Encoding(false)))
                        {
                            escritor.Write(arquivo.Item2);
                        }
                    }
                }
                return fluxo.ToArray();
            }
        }
    }
}
