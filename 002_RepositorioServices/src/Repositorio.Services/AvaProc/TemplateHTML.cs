/*
 * Builds the email body and subject for fiscal documents of one document type and email purpose.
 * Each public method sets Ctx first, because the Conteudoemail_Configuracao property queries the
 * database through it. When a stored configuration exists for the type and purpose, the DAL
 * produces the text. Otherwise an HTML file is chosen by type, purpose and correction type, read
 * from disk, and its {macros} are replaced with document values. The file text is cached in the
 * conteudoTemplate field and reused by later calls on the same instance. tipodocumentoCorrecao
 * must be set before loading so that event documents get the right file.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using System.Windows.Forms;
using System.Data.Entity.Core.Objects;
using Repositorio.Services.Maintenance;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.Procedures;

namespace Repositorio.Services.AvaProc
{
    public class TemplateHTML
    {
        private DbContext Ctx { get; set; }

        private Repositorio.Entidades.Repositorios.Conteudoemail_configuracao conteudoemail_configuracao;
        /// <summary>
        /// The configuration is fetched again when nothing is cached or when the cached row belongs
        /// to another type or purpose. A lookup that finds no row leaves null, so the next access
        /// queries again. Ctx must already be set when this is read.
        /// </summary>
        private Repositorio.Entidades.Repositorios.Conteudoemail_configuracao Conteudoemail_Configuracao
        {
            get
            {
                if (conteudoemail_configuracao == null || 
                    conteudoemail_configuracao.tipodocumento != tipodocumento ||
                    conteudoemail_configuracao.idconteudoemailfinalidade != finalidadeEmail)
                {
                    conteudoemail_configuracao = new Repositorio.DAL.Repositorios.Conteudoemail_configuracao(Ctx).BuscarPorTipoDocumentoFinalidade(tipodocumento, finalidadeEmail).FirstOrDefault();
                }
                return conteudoemail_configuracao;
            }
        }
 
        private int tipodocumento;
        private int finalidadeEmail;
        /// <summary>
        /// Document type that a correction event refers to; under type 59 the values 12 and 6
        /// select event templates. The two-argument constructor sets 0, and the document-based
        /// methods overwrite it from tipodocumentoCCe.
        /// </summary>
        private int? tipodocumentoCorrecao;
        /// <summary>
        /// Holds the last template read from disk. Both SubstituirMacros overloads and
        /// TituloSubstituirMacros reuse it once it is non-empty, so one instance keeps serving the
        /// same file.
        /// </summary>
        private string conteudoTemplate;

        /// <summary>
        /// Chains with correction type 0, which matches no event template until
        /// tipodocumentoCorrecao is overwritten.
        /// </summary>
        public TemplateHTML(int pTipoDocumento, int pFinalidadeEmail)
            :this(pTipoDocumento, pFinalidadeEmail, 0)
        {

        }
             
        //Lista de Macros que serão substituida no HTML
        readonly List<string> ListaMacros = new List<string>()
        {
         "{site}", "{sitecte}", "{sitexml}", "{EmailContato}", "{Numero}", "{Vencimento}"
         , "{Nickname}", "{NumerodaNota}", "{RazaoSocialFilialEmissora}", "{CNPJFilialEmissora}", "{ChaveAcesso}"
         , "{RazaoSocialRemetente}", "{RazaoSocialDestinatario}", "{RazaoSocialTomador}", "{tipodocumentoCCe}"
         , "{NumeroDocumentoCCe}", "{ChaveAcessoOrigem}", "{NumeroSequenciaOrigem}", "{TextoEmail}"
        };

        //Inicializa as propriedades da classe
        public TemplateHTML(int pTipoDocumento, int pFinalidadeEmail, int pTipoDocumentoCorrecao)
        {
            tipodocumento = pTipoDocumento;
            finalidadeEmail = pFinalidadeEmail;
            tipodocumentoCorrecao = pTipoDocumentoCorrecao;
        }

        /// <summary>
        /// Returns the configured content when the database has it. Otherwise it picks a file by
        /// tipodocumento and finalidadeEmail, using the path from ParametroSistema when
        /// DrateVioArquivoEspecificarCaminho is set and the file under BaseDirectory\mail
        /// otherwise. Any combination not listed, such as purpose 3, returns null.
        /// </summary>
        public string CarregarTemplateHTML(DbContext ctx, Repositorio.Services.Maintenance.AvaProc ParametroSistema)
        {
            // This local shadows the field. The field is filled as a side effect of the string
            // overload called below, and that side effect is what the macro methods rely on.
            string conteudoTemplate = null;

            Ctx = ctx;

            if (Conteudoemail_Configuracao != null)
            {
                conteudoTemplate = Conteudoemail_Configuracao.conteudoemail;
            }
            else
            {
                string directory = AppDomain.CurrentDomain.BaseDirectory.ToString();

                switch (tipodocumento)
                {
                    // Type 6 uses the normal file for purposes 1, 4 and 6 and the cancellation
                    // file for 2 and 7; the types below accept fewer purposes.
                    case 6:
                        if (finalidadeEmail == 1 || finalidadeEmail == 4 || finalidadeEmail == 6)
                            conteudoTemplate = CarregarTemplateHTML("DrateVio.ArquivoModeloCTe", ParametroSistema.DrateVioArquivoEspecificarCaminho ? ParametroSistema.DrateVioArquivoModeloCTe : System.IO.Path.Combine(directory, "mail\\ct-e.html"));
                        else if (finalidadeEmail == 2 || finalidadeEmail == 7)
                            conteudoTemplate = CarregarTemplateHTML("DrateVio.ArquivoModeloCancelamentoCTe", ParametroSistema.DrateVioArquivoEspecificarCaminho ? ParametroSistema.DrateVioArquivoModeloCancelamentoCTe : System.IO.Path.Combine(directory, "mail\\canc_ct-e.html"));
                        break;
                    case 10:
                        if (finalidadeEmail == 1 || finalidadeEmail == 4)
                            conteudoTemplate = CarregarTemplateHTML("DrateVio.ArquivoModeloNFSe", ParametroSistema.DrateVioArquivoEspecificarCaminho ? ParametroSistema.DrateVioArquivoModeloNFSe : System.IO.Path.Combine(directory, "mail\\nfs-e.html"));
                        else if (finalidadeEmail == 2)
                            conteudoTemplate = CarregarTemplateHTML("DrateVio.ArquivoModeloCancelamentoNFSe", ParametroSistema.DrateVioArquivoEspecificarCaminho ? ParametroSistema.DrateVioArquivoModeloCancelamentoNFSe : System.IO.Path.Combine(directory, "mail\\canc_nfs-e.html"));
                        break;
                    case 12:
                        if (finalidadeEmail == 1 || finalidadeEmail == 4)
                            conteudoTemplate = CarregarTemplateHTML("DrateVio.ArquivoModeloNFe", ParametroSistema.DrateVioArquivoEspecificarCaminho ? ParametroSistema.DrateVioArquivoModeloNFe : System.IO.Path.Combine(directory, "mail\\nf-e.html"));
                        else if (finalidadeEmail == 2)
                            conteudoTemplate = CarregarTemplateHTML("DrateVio.ArquivoModeloCancelamentoNFe", ParametroSistema.DrateVioArquivoEspecificarCaminho ? ParametroSistema.DrateVioArquivoModeloCancelamentoNFe : System.IO.Path.Combine(directory, "mail\\canc_nf-e.html"));
                        break;

                    // Type 59 chooses by the corrected document: with purpose 1 or 4 and
                    // tipodocumentoCorrecao 12 it reads evento_nf-e.html, with 6 it reads
                    // evento_ct-e.html, and with any other value it reads nothing.
                    case 59:
                        if (finalidadeEmail == 1 || finalidadeEmail == 4)
                        {
                            if (tipodocumentoCorrecao == 12)
                            {
                                conteudoTemplate = CarregarTemplateHTML("DrateVio.ArquivoModeloEventoNFe", ParametroSistema.DrateVioArquivoEspecificarCaminho ? ParametroSistema.DrateVioArquivoModeloEventoNFe : System.IO.Path.Combine(directory, "mail\\evento_nf-e.html"));
                            }
                            else if (tipodocumentoCorrecao == 6)
                            {
                                conteudoTemplate = CarregarTemplateHTML("DrateVio.ArquivoModeloEventoCTe", ParametroSistema.DrateVioArquivoEspecificarCaminho ? ParametroSistema.DrateVioArquivoModeloEventoCTe : System.IO.Path.Combine(directory, "mail\\evento_ct-e.html"));
                            }
                        }
                        break;
                    case 142:
                        if (finalidadeEmail == 1 || finalidadeEmail == 4)
                            conteudoTemplate = CarregarTemplateHTML("DrateVio.ArquivoModeloMDFe", ParametroSistema.DrateVioArquivoEspecificarCaminho ? ParametroSistema.DrateVioArquivoModeloMDFe : System.IO.Path.Combine(directory, "mail\\mdf-e.html"));
                        else if (finalidadeEmail == 2)
                            conteudoTemplate = CarregarTemplateHTML("DrateVio.ArquivoModeloCancelamentoMDFe", ParametroSistema.DrateVioArquivoEspecificarCaminho ? ParametroSistema.DrateVioArquivoModeloCancelamentoMDFe : System.IO.Path.Combine(directory, "mail\\canc_mdf-e.html"));
                        break;
                }
        }

            return conteudoTemplate;
        }

        //Carrega o template de acordo com o tipo de documento e finalidade do email.
        public string CarregarTemplateHTML(string pNomeParamModelo, string pCaminhoTemplate)
        {
            //StreamReader é para ler o HTMLTemplate
            //sempre fechar os StreamReader, pois caso contrário devido ao sistema ser um serviço, o sistema apaga o arquivo físico do template.
            using (StreamReader sr = new StreamReader(pCaminhoTemplate))
            {
                // The text is stored in the field as well as returned, so later calls on this
                // instance skip the disk read.
                conteudoTemplate = sr.ReadToEnd();
                sr.Close();
            }
            return conteudoTemplate;
        }

        //Faz a substituição das macros
        public string SubstituirMacros(DbContext ctx, fnc_avaproc_filaemail documento, Repositorio.Services.Maintenance.AvaProc ParametroSistema)
        {
            // Assigning Ctx first lets the configuration property query the database during this
            // call.
            Ctx = ctx;

            string conteudo = "";

            if (Conteudoemail_Configuracao != null)
            {
                // With a stored configuration, the DAL builds the body from the document's keys;
                // the file template and macro list below are not used on this path.
                conteudo = new Repositorio.DAL.Repositorios.Conteudoemail_configuracao(Ctx).SubstituiVariaveisConteudo(tipodocumento, finalidadeEmail, documento.Grupo, documento.Empresa, documento.Filial, documento.Unidade, documento.DiferenciadorNumero, documento.Serie, documento.NumeroSequencia, documento.CnpjCpfCodigoEmissor);
            }
            else
            {
                Dictionary<string, string> listaSubstituicaoMacro = new Dictionary<string, string>();
                // Null or empty text becomes an empty string, and nullable numbers without a value
                // become empty, so every macro in the dictionary is replaced by some text.
                listaSubstituicaoMacro["{NumerodaNota}"]                = Convert.ToString(documento.NumeroSequencia);
                listaSubstituicaoMacro["{RazaoSocialFilialEmissora}"]   = String.IsNullOrEmpty(documento.FilialRazaoSocial) ? String.Empty : documento.FilialRazaoSocial;
                listaSubstituicaoMacro["{CNPJFilialEmissora}"]          = String.IsNullOrEmpty(documento.CnpjCpfCodigoEmissor) ? String.Empty : documento.CnpjCpfCodigoEmissor;
                listaSubstituicaoMacro["{ChaveAcesso}"]                 = String.IsNullOrEmpty(documento.ChaveAcesso) ? String.Empty : documento.ChaveAcesso;
                listaSubstituicaoMacro["{RazaoSocialRemetente}"]        = String.IsNullOrEmpty(documento.RemetenteRazaoSocial) ? String.Empty : documento.RemetenteRazaoSocial;
                listaSubstituicaoMacro["{RazaoSocialDestinatario}"]     = String.IsNullOrEmpty(documento.DestinatarioRazaoSocial) ? String.Empty : documento.DestinatarioRazaoSocial;
                listaSubstituicaoMacro["{RazaoSocialTomador}"]          = String.IsNullOrEmpty(documento.TomadorRazaoSocial) ? String.Empty : documento.TomadorRazaoSocial;
                listaSubstituicaoMacro["{tipodocumentoCCe}"]            = SiglaDocumento(documento.tipodocumentoCCe);
                listaSubstituicaoMacro["{NumeroDocumentoCCe}"]          = !documento.NumeroDocumentoCCe.HasValue ? String.Empty : documento.NumeroDocumentoCCe.ToString();
                listaSubstituicaoMacro["{ChaveAcessoOrigem}"]           = String.IsNullOrEmpty(documento.ChaveAcessoOrigem) ? String.Empty : documento.ChaveAcessoOrigem;
                listaSubstituicaoMacro["{NumeroSequenciaOrigem}"]       = !documento.NumeroSequenciaOrigem.HasValue ? String.Empty : documento.NumeroSequenciaOrigem.ToString();

                // Set before the template is loaded so that a type 59 document picks the event
                // file for its corrected type.
                tipodocumentoCorrecao = documento.tipodocumentoCCe;

                if (String.IsNullOrEmpty(conteudoTemplate))
                {
                    // The return value is ignored; the string overload called inside fills
                    // conteudoTemplate, which is read next.
                    CarregarTemplateHTML(Ctx, ParametroSistema);
                }

                conteudo = conteudoTemplate;

                // Only macros with a dictionary entry are replaced; {site}, {sitecte}, {sitexml},
                // {EmailContato}, {Numero}, {Vencimento}, {Nickname} and {TextoEmail} stay as
                // written. Regex.Escape makes the braces literal, and IgnoreCase also matches, for
                // example, {numerodanota}.
                foreach (string macro in ListaMacros)
                {
                    if (listaSubstituicaoMacro.ContainsKey(macro))
                    {
                        conteudo = Regex.Replace(conteudo, Regex.Escape(macro), listaSubstituicaoMacro[macro], RegexOptions.IgnoreCase);
                    }
                }
            }


            return conteudo;
        }

        //Faz a substituição das macros na importação do EDI
        public string SubstituirMacros(ediautomatico ediaut, Maintenance.MelbeLixAutomatico ParametroSistema)
        {
            // The WinForms RichTextBox turns the stored RTF email text into plain text through its
            // Text property, and the line breaks then become <br /> tags for the HTML body.
            RichTextBox conteudoRichText = new RichTextBox()
            {
                Rtf = ediaut.textoemail
            };

            //Troca os valores e retorna o Email ja com os valores carregados do banco de dados 
            Dictionary<string, string> listaSubstituicaoMacro = new Dictionary<string, string>();
            listaSubstituicaoMacro["{TextoEmail}"] = Convert.ToString(conteudoRichText.Text.Replace("\n", "<br />"));

            string directory = AppDomain.CurrentDomain.BaseDirectory.ToString();
            string mailhtmlPath = System.IO.Path.Combine(directory, "mail/MelbeLixSvc.html");

            // The fixed file is read only when this instance holds no template yet; an instance
            // that already loaded another template reuses that one.
            if (String.IsNullOrEmpty(conteudoTemplate))
            {
                CarregarTemplateHTML("MelbeLixSvc", mailhtmlPath);
            }

            string conteudo = conteudoTemplate;

            // Only {TextoEmail} has a value here, so it is the single macro replaced.
            foreach (string macro in ListaMacros)
            {
                if (listaSubstituicaoMacro.ContainsKey(macro))
                {
                    conteudo = Regex.Replace(conteudo, Regex.Escape(macro), listaSubstituicaoMacro[macro], RegexOptions.IgnoreCase);
                }
            }

            return conteudo;
        }

        //Titulo sendo substituido
        public string TituloSubstituirMacros(DbContext ctx, fnc_avaproc_filaemail documento, Repositorio.Services.Maintenance.AvaProc ParametroSistema)
        {
            Ctx = ctx;

            string tituloemail = "";
            if (Conteudoemail_Configuracao != null)
            {
                // When a configuration exists, the subject comes from the DAL.
                tituloemail = new Repositorio.DAL.Repositorios.Conteudoemail_configuracao(Ctx).SubstituiVariaveisAssunto(tipodocumento, finalidadeEmail, documento.Grupo, documento.Empresa, documento.Filial, documento.Unidade, documento.DiferenciadorNumero, documento.Serie, documento.NumeroSequencia, documento.CnpjCpfCodigoEmissor);
            }
            else
            {
                //Troca os valores e retorna o Email já com os valores carregados do banco de dados 
                Dictionary<string, string> listaSubstituicaoMacro = new Dictionary<string, string>();
                listaSubstituicaoMacro["{NumerodaNota}"] = Convert.ToString(documento.NumeroSequencia);
                listaSubstituicaoMacro["{RazaoSocialFilialEmissora}"] = String.IsNullOrEmpty(documento.FilialRazaoSocial) ? String.Empty : documento.FilialRazaoSocial;
                listaSubstituicaoMacro["{CNPJFilialEmissora}"] = String.IsNullOrEmpty(documento.CnpjCpfCodigoEmissor) ? String.Empty : documento.CnpjCpfCodigoEmissor;
                listaSubstituicaoMacro["{ChaveAcesso}"] = String.IsNullOrEmpty(documento.ChaveAcesso) ? String.Empty : documento.ChaveAcesso;
                listaSubstituicaoMacro["{RazaoSocialRemetente}"] = String.IsNullOrEmpty(documento.RemetenteRazaoSocial) ? String.Empty : documento.RemetenteRazaoSocial;
                listaSubstituicaoMacro["{RazaoSocialDestinatario}"] = String.IsNullOrEmpty(documento.DestinatarioRazaoSocial) ? String.Empty : documento.DestinatarioRazaoSocial;
                listaSubstituicaoMacro["{RazaoSocialTomador}"] = String.IsNullOrEmpty(documento.TomadorRazaoSocial) ? String.Empty : documento.TomadorRazaoSocial;
                listaSubstituicaoMacro["{tipodocumentoCCe}"] = SiglaDocumento(documento.tipodocumentoCCe);
                listaSubstituicaoMacro["{NumeroDocumentoCCe}"] = !documento.NumeroDocumentoCCe.HasValue ? String.Empty : documento.NumeroDocumentoCCe.ToString();
                listaSubstituicaoMacro["{ChaveAcessoOrigem}"] = String.IsNullOrEmpty(documento.ChaveAcessoOrigem) ? String.Empty : documento.ChaveAcessoOrigem;
                listaSubstituicaoMacro["{NumeroSequenciaOrigem}"] = !documento.NumeroSequenciaOrigem.HasValue ? String.Empty : documento.NumeroSequenciaOrigem.ToString();
                tipodocumentoCorrecao = documento.tipodocumentoCCe;

                if (String.IsNullOrEmpty(conteudoTemplate))
                {
                    CarregarTemplateHTML(Ctx, ParametroSistema);
                }

                // Takes the subject from the template's <title> element. Without
                // RegexOptions.Singleline, a title split across lines does not match, and the
                // fallback below is used.
                Regex regex = new Regex("<title>(?<titulo>.*?)</title>", RegexOptions.IgnoreCase);
                //Capturar o titulo
                Match matche = regex.Match(conteudoTemplate);
                if (matche.Success)
                {
                    tituloemail = matche.Groups["titulo"].Value;
                }

                // Fallback subject: the document abbreviation plus its number, using the corrected
                // document for type 59. Type 12 with NumeroSequencia 100 gives "NF-e número: 100";
                // type 59 with tipodocumentoCCe 6 and NumeroDocumentoCCe 45 gives "CT-e número:
                // 45".
                if (String.IsNullOrEmpty(tituloemail))
                {
                    tituloemail = string.Format("{0} número: {1}", (documento.tipodocumento == 59 ? SiglaDocumento(documento.tipodocumentoCCe) : SiglaDocumento(documento.tipodocumento)), (documento.tipodocumento == 59 ? documento.NumeroDocumentoCCe : documento.NumeroSequencia));
                }
                else
                {
                    // A title found in the template gets the same macro replacement as the body.
                    foreach (string macro in ListaMacros)
                    {
                        if (listaSubstituicaoMacro.ContainsKey(macro))
                        {
                            tituloemail = Regex.Replace(tituloemail, Regex.Escape(macro), listaSubstituicaoMacro[macro], RegexOptions.IgnoreCase);
                        }
                    }
                }
            }

            return tituloemail;
        }

        //Busca a sigla do documento
        public static string SiglaDocumento(int? pTipoDocumento)
        {
            // A missing type gives an empty string, which the macro dictionaries use for documents
            // without a correction type.
            if (!pTipoDocumento.HasValue) return "";

            Dictionary<int, string> listaSubstituicaoTipoDocumento = new Dictionary<int, string>()
            {
                { 6, "CT-e" },
                { 10, "NFS-e" },
                { 12, "NF-e" },
                { 142, "MDF-e" },
                { 59, "CC-e" },
                { 13, "CRT"}
            };

            // A code outside the six keys, such as 7, throws KeyNotFoundException from the
            // dictionary indexer.
            return listaSubstituicaoTipoDocumento[pTipoDocumento.Value];
        }
    }
}
