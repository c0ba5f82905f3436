/*
 * Builds the XML of a version 4.00 CT-e from one row of the
 * fnc_documentoeletronicolote_retornar_cte400 query, and prepares a SOAP 1.2 envelope for sending
 * it. GerarEnvioCTe drives the flow. GerarCTe first loads the branch's local time into dtFilial,
 * then RetornaInfCte assembles each group of the document through the Retorna* builders. Some of
 * those builders read linked notes, prior documents and cadastro rows through repositories bound
 * to the caller's transaction. The finished object is checked by ValidarCTe, serialized, stripped
 * of default namespace declarations and loaded into an XmlDocument. Validation problems are
 * collected in Mensagens rather than thrown, while bad note models and failed parses throw.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.SolreZo.DratevioVirtual2;
using Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Proprios.CTe_RS;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using Repositorio.Util.Structs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Xml = System.Xml.Serialization;

using System.Web.Script.Serialization;
using DrateVio.Virtual.OpenAccess;

namespace Repositorio.Services.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Holds per-instance state: the message list fills during generation and dtFilial is rewritten
    /// by every GerarCTe call. Messages from several generations on one instance therefore end up
    /// mixed in a single list.
    /// </summary>
    public class XmlEnvio
    {
        /// <summary>
        /// Collects messages from ValidarCTe and ValidarModal and from the modal builders. Nothing
        /// in this class clears it, so each call on the same instance appends to whatever earlier
        /// calls left.
        /// </summary>
        public List<MessageWithComplement> Mensagens { get; set; }
        /// <summary>
        /// SOAP 1.2 envelope text built once by the constructor. Its {0} placeholder inside
        /// cteDadosMsg is where a caller can place the serialized CT-e with string.Format. Because
        /// of that, any literal brace added to this template would have to be doubled.
        /// </summary>
        public string EnvelopeSoapWS { get; set; }
        /// <summary>
        /// Media type matching the SOAP 1.2 envelope, whose namespace is the 2003/05 soap-envelope
        /// one declared below.
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// Branch-local time. It starts as the machine clock at construction and is replaced at the
        /// start of GerarCTe. The paper-note and other-document builders use its date for notes
        /// stored without one, so they depend on GerarCTe having run first.
        /// </summary>
        DateTime dtFilial = DateTime.Now;

        /// <summary>
        /// Selects which of the five sets of party address columns RetornaEnderecoGenerico copies
        /// from the query row.
        /// </summary>
        private enum TipoPessoaCTe
        {
            Tomador,
            Destinatario,
            Recebedor,
            Expedidor,
            Remetente
        }

        /// <summary>
        /// Prepares the message list, the content type and the envelope template. The envelope text
        /// is fixed and is built only here.
        /// </summary>
        public XmlEnvio(string pUF)
        {
            Mensagens = new List<MessageWithComplement>();
            ContentType = "application/soap+xml";

            StringBuilder dadosSoap = new StringBuilder();
            // The envelope declares the xsi, xsd and soap12 prefixes. cteDadosMsg sets the
            // namespace in its xmlns as the default for whatever is placed in {0}.
            dadosSoap.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            dadosSoap.Append("<soap12:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\">");
            dadosSoap.Append("<soap12:Body>");
            dadosSoap.Append("<cteDadosMsg xmlns=\"http://www.portalfiscal.inf.br/cte/wsdl/CTeRecepcaoSincV4\">{0}</cteDadosMsg>");
            dadosSoap.Append("</soap12:Body>");
            dadosSoap.Append("</soap12:Envelope>");
            EnvelopeSoapWS = dadosSoap.ToString();
        }

        /// <summary>
        /// Returns the finished CT-e as an XmlDocument. The object is built, validated, serialized
        /// by its Serialize method and then edited as text before parsing. The returned document
        /// therefore reflects those string edits, not the raw serializer output.
        /// </summary>
        public XmlDocument GerarEnvioCTe(Transacao pTransacao, LogIncluir plog, fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            XmlDocument doc = new XmlDocument();

            TCTe lCTe = GerarCTe(pTransacao, plog, pCTeEnvio);
            // Problems found here are appended to Mensagens and stay there for the caller after
            // the document is returned. Generation continues whatever this check reports.
            ValidarCTe(pCTeEnvio, lCTe);

            string lXml = lCTe.Serialize();

            if (lXml != null)
            {
                // RemoveDefaultNamespaces runs first. The next step then handles the rodo element,
                // which GerarXmlModal serialized on its own and attached through the infModal Any
                // slot, so its namespace declaration arrives as literal text.
                lXml = Util.Helpers.Xml.RemoveDefaultNamespaces(lXml);
                // This is an exact-text replacement. It matches only when the opening tag is
                // written exactly this way, with this quoting and no other attributes. Any other
                // form of the tag is left as it is.
                lXml = lXml.Replace(@"<rodo xmlns=""http://www.portalfiscal.inf.br/cte"">", @"<rodo>");
            }

            // LoadXml parses the adjusted text, so malformed output from the steps above surfaces
            // here as an XmlException.
            doc.LoadXml(lXml);
            return doc;
        }

        /// <summary>
        /// Builds the in-memory CT-e without serializing it. The order matters: dtFilial is
        /// refreshed before RetornaInfCte because note builders deep inside infCte read it as a
        /// fallback date.
        /// </summary>
        public TCTe GerarCTe(Transacao pTransacao, LogIncluir plog, fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            TCTe lCTe = new TCTe();

            // Asks the database function for the branch's local time using the row's grupo,
            // empresa and filial. All three nullable keys are read with .Value, so a row missing
            // any of them throws InvalidOperationException here.
            this.dtFilial = Convert.ToDateTime(new fnc_define_horariolocalFuncao(pTransacao.getContext()).Executar(pCTeEnvio.grupo.Value, pCTeEnvio.empresa.Value, pCTeEnvio.filial.Value, 1, null, 1, 1, 1));

            lCTe.infCte = RetornaInfCte(pTransacao, plog, pCTeEnvio);
            // infCTeSupl carries the QR code only when the row has one; otherwise it stays null.
            lCTe.infCTeSupl = RetornaInfCteSupl(pCTeEnvio);
            // Signature stays null, so the object returned by this class is unsigned.
            lCTe.Signature = null;

            return lCTe;
        }

        /// <summary>
        /// Copies one party's address from the flat query row into a TEndereco. Each case reads the
        /// same ten columns with that party's suffix. Adding a party therefore means adding both an
        /// enum member and a case here.
        /// </summary>
        private TEndereco RetornaEnderecoGenerico(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio, TipoPessoaCTe pTipoPessoaCTe)
        {
            TEndereco lEndereco = new TEndereco();
            string lUF = null;


            // Every member of TipoPessoaCTe has a case, so lUF is assigned for any value the enum
            // declares.
            switch (pTipoPessoaCTe)
            {
                case TipoPessoaCTe.Tomador:
                    lEndereco.xLgr = pCTeEnvio.enderecotomador;
                    lEndereco.nro = pCTeEnvio.numeroenderecotomador;
                    lEndereco.xCpl = pCTeEnvio.complementotomador;
                    lEndereco.xBairro = pCTeEnvio.bairrotomador;
                    // cMun is sent as text, so the IBGE city code column is converted with
                    // ToString.
                    lEndereco.cMun = pCTeEnvio.codigoibgecidadetomador.ToString();
                    lEndereco.xMun = pCTeEnvio.cidadetomador;
                    lEndereco.CEP = pCTeEnvio.ceptomador;
                    lUF = pCTeEnvio.uftomador;
                    lEndereco.cPais = pCTeEnvio.paisbacentomador;
                    lEndereco.xPais = pCTeEnvio.paistomador;
                    break;
                case TipoPessoaCTe.Destinatario:
                    lEndereco.xLgr = pCTeEnvio.enderecodestinatario;
                    lEndereco.nro = pCTeEnvio.numeroenderecodestinatario;
                    lEndereco.xCpl = pCTeEnvio.complementodestinatario;
                    lEndereco.xBairro = pCTeEnvio.bairrodestinatario;
                    lEndereco.cMun = pCTeEnvio.codigoibgecidadedestinatario.ToString();
                    lEndereco.xMun = pCTeEnvio.cidadedestinatario;
                    lEndereco.CEP = pCTeEnvio.cepdestinatario;
                    lUF = pCTeEnvio.ufdestinatario;
                    lEndereco.cPais = pCTeEnvio.paisbacendestinatario;
                    lEndereco.xPais = pCTeEnvio.paisdestinatario;
                    break;
                case TipoPessoaCTe.Recebedor:
                    lEndereco.xLgr = pCTeEnvio.enderecorecebedor;
                    lEndereco.nro = pCTeEnvio.numeroenderecorecebedor;
                    lEndereco.xCpl = pCTeEnvio.complementorecebedor;
                    lEndereco.xBairro = pCTeEnvio.bairrorecebedor;
                    lEndereco.cMun = pCTeEnvio.codigoibgecidaderecebedor.ToString();
                    lEndereco.xMun = pCTeEnvio.cidaderecebedor;
                    lEndereco.CEP = pCTeEnvio.ceprecebedor;
                    lUF = pCTeEnvio.ufrecebedor;
                    lEndereco.cPais = pCTeEnvio.paisbacenrecebedor;
                    lEndereco.xPais = pCTeEnvio.paisrecebedor;
                    break;
                case TipoPessoaCTe.Expedidor:
                    lEndereco.xLgr = pCTeEnvio.enderecoexpedidor;
                    lEndereco.nro = pCTeEnvio.numeroenderecoexpedidor;
                    lEndereco.xCpl = pCTeEnvio.complementoexpedidor;
                    lEndereco.xBairro = pCTeEnvio.bairroexpedidor;
                    lEndereco.cMun = pCTeEnvio.codigoibgecidadeexpedidor.ToString();
                    lEndereco.xMun = pCTeEnvio.cidadeexpedidor;
                    lEndereco.CEP = pCTeEnvio.cepexpedidor;
                    lUF = pCTeEnvio.ufexpedidor;
                    lEndereco.cPais = pCTeEnvio.paisbacenexpedidor;
                    lEndereco.xPais = pCTeEnvio.paisexpedidor;
                    break;
                case TipoPessoaCTe.Remetente:
                    lEndereco.xLgr = pCTeEnvio.enderecoremetente;
                    lEndereco.nro = pCTeEnvio.numeroenderecoremetente;
                    lEndereco.xCpl = pCTeEnvio.complementoremetente;
                    lEndereco.xBairro = pCTeEnvio.bairroremetente;
                    lEndereco.cMun = pCTeEnvio.codigoibgecidaderemetente.ToString();
                    lEndereco.xMun = pCTeEnvio.cidaderemetente;
                    lEndereco.CEP = pCTeEnvio.cepremetente;
                    lUF = pCTeEnvio.ufremetente;
                    lEndereco.cPais = pCTeEnvio.paisbacenremetente;
                    lEndereco.xPais = pCTeEnvio.paisremetente;
                    break;
            }

            // UF is held as text inside the switch and converted once afterwards. EnumValueOf maps
            // it onto the TUf enum used by the schema classes.
            lEndereco.UF = lUF.EnumValueOf<TUf>();

            return lEndereco;
        }

        /// <summary>
        /// Checks a whole CT-e object like ValidarCTe but also passes NoXsiNil. Every reported
        /// message is recorded, and the result is false as soon as there is at least one.
        /// </summary>
        private bool ValidarLote(TCTe enviCTe)
        {
            bool lXmlValido = true;

            using (Serializacao lSer = new Serializacao())
            {
                // PreSerialize reports problems through lSer.Mensagens instead of throwing. The
                // flags are combined with bitwise OR, so every listed option applies at once.
                lSer.PreSerialize(enviCTe, PreSerializeOptions.NoEmptyStrings | PreSerializeOptions.NoEmptySubObjects | PreSerializeOptions.NoNullsInLists | PreSerializeOptions.NoXsiNil);
                foreach (string mens in lSer.Mensagens)
                {
                    lXmlValido = false;
                    this.Mensagens.Add(MessageWithComplement.NewMessage(mens, string.Format("Nro.Lote {0}", 0)));
                }
            }

            return lXmlValido;
        }

        /// <summary>
        /// Checks the built CT-e before serialization and copies each reported problem into
        /// Mensagens. Returns true only when Serializacao reported nothing; a single message makes
        /// it false.
        /// </summary>
        private bool ValidarCTe(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio, TCTe pCTe)
        {
            bool lXmlValido = true;

            using (Serializacao lSer = new Serializacao())
            {
                // Uses the same flags as ValidarModal. NoXsiNil is not included here, unlike
                // ValidarLote.
                lSer.PreSerialize(pCTe, PreSerializeOptions.NoEmptyStrings | PreSerializeOptions.NoEmptySubObjects | PreSerializeOptions.NoNullsInLists);
                foreach (string mens in lSer.Mensagens)
                {
                    lXmlValido = false;
                    // The branch, unit and number complement is attached only when pCTe, its
                    // infCte and its ide are all present; otherwise the message is recorded alone.
                    // The complement values come from the query row, not from the object being
                    // checked.
                    if (pCTe != null && pCTe.infCte != null && pCTe.infCte.ide != null)
                    {
                        this.Mensagens.Add(MessageWithComplement.NewMessage(mens, string.Format("Filial {0}, Unidade {1}, CT-e Nro. {2}", pCTeEnvio.filial, pCTeEnvio.unidade, pCTeEnvio.numero)));
                    }
                    else
                    {
                        this.Mensagens.Add(MessageWithComplement.NewMessage(mens));
                    }
                }
            }

            return lXmlValido;
        }

        /// <summary>
        /// Validates the road modal object from GerarXmlModal. A null modal returns false without
        /// adding any message, which makes GerarXmlModal return null for the modal element.
        /// </summary>
        private bool ValidarModal(fnc_documentoeletronicolote_retornar_cte400 cteEnvio, rodo pModal)
        {
            if (pModal == null)
            {
                return false;
            }

            bool lXmlValido = true;

            using (Serializacao lSer = new Serializacao())
            {
                lSer.PreSerialize(pModal, PreSerializeOptions.NoEmptyStrings | PreSerializeOptions.NoEmptySubObjects | PreSerializeOptions.NoNullsInLists);
                foreach (string mens in lSer.Mensagens)
                {
                    lXmlValido = false;
                    this.Mensagens.Add(MessageWithComplement.NewMessage(mens));
                }
            }

            return lXmlValido;
        }

        /// <summary>
        /// Assembles the infCte group. Its Id is the literal prefix CTe followed by the access key.
        /// The same key also feeds cCT in ide and the CSRT hash in infRespTec.
        /// </summary>
        private TCTeInfCte RetornaInfCte(Transacao pTransacao, LogIncluir plog, fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            TCTeInfCte lIInfCte = new TCTeInfCte();
            lIInfCte.versao = "4.00";
            lIInfCte.Id = "CTe" + pCTeEnvio.chaveacesso;
            lIInfCte.ide = RetornaInfCteIde(pTransacao, plog, pCTeEnvio);
            lIInfCte.compl = RetornaInfCteCompl(pCTeEnvio);
            lIInfCte.emit = RetornaInfCteEmit(pCTeEnvio);
            lIInfCte.rem = RetornaInfCteRem(pCTeEnvio);
            lIInfCte.exped = RetornaInfCteExped(pCTeEnvio);
            lIInfCte.receb = RetornaInfCteReceb(pCTeEnvio);
            lIInfCte.dest = RetornaInfCteDest(pCTeEnvio);
            lIInfCte.vPrest = RetornaInfCteVPrest(pCTeEnvio);
            lIInfCte.imp = RetornaInfCteImp(pCTeEnvio);
            // Chooses the body of the CT-e. tipocte null, 0 or 3 gets the normal-service group and
            // 1 gets the complement group. Any other value leaves Item unset, so infCte carries
            // neither. For example, tipocte 3 goes through RetornaInfCTeNorm, which also adds
            // infCteSub because of that same value.
            if ((pCTeEnvio.tipocte ?? 0).In(0, 3))
            {
                lIInfCte.Item = RetornaInfCTeNorm(pTransacao, plog, pCTeEnvio);
            }
            else if (pCTeEnvio.tipocte == 1)
            {
                lIInfCte.Item = RetornaInfCteInfCteComp(pCTeEnvio);
            }

            lIInfCte.autXML = RetornaAutXML(pCTeEnvio);
            lIInfCte.infRespTec = RetornaInfRespTec(pCTeEnvio);
            return lIInfCte;
        }

        /// <summary>
        /// Builds the compl group. The fluxo, Entrega and ObsFisco builders return null in this
        /// class, so only the observations, the issuing employee and the two characteristic texts
        /// can appear.
        /// </summary>
        private TCTeInfCteCompl RetornaInfCteCompl(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            return new TCTeInfCteCompl()
            {
                xObs = pCTeEnvio.observacoesgerais,
                ObsCont = RetornaObsCont(pCTeEnvio),
                xEmi = pCTeEnvio.funcionarioemissor,
                fluxo = RetornaInfCteComplFluxo(pCTeEnvio),
                Entrega = RetornaInfCteComplEntrega(pCTeEnvio),
                ObsFisco = RetornaInfCteComplObsFisco(pCTeEnvio),
                xCaracAd = pCTeEnvio.caracteristicaadicional,
                xCaracSer = pCTeEnvio.caracteristicaadicionalservico
            };
        }

        /// <summary>
        /// Turns the JSON array in observacoescontribuinte into ObsCont entries. The first entry
        /// named ObservacaoDigitada comes first, if its text is non-empty; every other name follows
        /// in JSON order. Later entries with that same name are dropped, because the second loop
        /// skips the name entirely. The list is created only when an entry is added, so an empty
        /// array yields null and no ObsCont element.
        /// </summary>
        private List<TCTeInfCteComplObsCont> RetornaObsCont(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            List<TCTeInfCteComplObsCont> contribuinte400 = null;
            if (!string.IsNullOrEmpty(pCTeEnvio.observacoescontribuinte))
            {
                var jsonSerialiser = new JavaScriptSerializer();
                // JavaScriptSerializer maps each JSON object onto a Generico by property name.
                // Text that is not a JSON array of objects throws here and stops the whole
                // generation.
                var generico = jsonSerialiser.Deserialize<List<Generico>>(pCTeEnvio.observacoescontribuinte);

                var ObservacaoDigitada = generico.Where(x => x.nome == "ObservacaoDigitada").FirstOrDefault();
                if (ObservacaoDigitada != null)
                {
                    if (!string.IsNullOrEmpty(ObservacaoDigitada.valor))
                    {
                        if (contribuinte400 == null)
                        {
                            contribuinte400 = new List<TCTeInfCteComplObsCont>();
                        }

                        TCTeInfCteComplObsCont xobscontribuinte = new TCTeInfCteComplObsCont();
                        xobscontribuinte.xCampo = "ObservacaoDigitada";
                        // Caps the text at 160 characters. When the trimmed value is longer than
                        // 160, the first 160 characters of the untrimmed value are taken and then
                        // trimmed. Example: a 200-character note becomes its first 160 characters
                        // with trailing spaces removed.
                        xobscontribuinte.xTexto = ObservacaoDigitada.valor.Trim().Length > 160 ? ObservacaoDigitada.valor.Substring(0, 160).Trim() : ObservacaoDigitada.valor.Trim();
                        contribuinte400.Add(xobscontribuinte);
                    }
                }

                foreach (var obs in generico.Where(x => x.nome != "ObservacaoDigitada"))
                {
                    if (contribuinte400 == null)
                    {
                        contribuinte400 = new List<TCTeInfCteComplObsCont>();
                    }

                    TCTeInfCteComplObsCont xobscontribuinte = new TCTeInfCteComplObsCont();
                    xobscontribuinte.xCampo = obs.nome;
                    // A null value becomes an empty text. Here the length test uses the untrimmed
                    // value: a 158-character text with four trailing spaces is 162 long, so it is
                    // cut to 160 and then trimmed.
                    xobscontribuinte.xTexto = Convert.ToString(obs.valor) == null ? "" : Convert.ToString(obs.valor).Length > 160 ? Convert.ToString(obs.valor).Substring(0, 160).Trim() : Convert.ToString(obs.valor).Trim();
                    contribuinte400.Add(xobscontribuinte);
                }
            }
            return contribuinte400;
        }

        /// <summary>
        /// Always returns null, so compl gets no fluxo group from this builder.
        /// </summary>
        private TCTeInfCteComplFluxo RetornaInfCteComplFluxo(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            return null;
        }

        /// <summary>
        /// Always returns null, so compl gets no Entrega group.
        /// </summary>
        private TCTeInfCteComplEntrega RetornaInfCteComplEntrega(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            return null;
        }

        /// <summary>
        /// Always returns null, so compl gets no ObsFisco entries.
        /// </summary>
        private List<TCTeInfCteComplObsFisco> RetornaInfCteComplObsFisco(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            return null;
        }

        /// <summary>
        /// Wraps caracteristicaadicional in its own object only when it is non-empty, and returns
        /// null otherwise.
        /// </summary>
        private TCTeInfCteComplxCaracAd RetornaInfCteComplXCaracAd(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            TCTeInfCteComplxCaracAd compl = null;
            if(!string.IsNullOrEmpty(pCTeEnvio.caracteristicaadicional))
            {
                compl = new TCTeInfCteComplxCaracAd();
                compl.xCaracAd = pCTeEnvio.caracteristicaadicional;
            }
            return compl;
        }

        /// <summary>
        /// Builds the recipient group only when the row has a recipient document number. An empty
        /// or null cnpjcpfcodigodestinatario returns null, and the dest element is left out.
        /// </summary>
        private TCTeInfCteDest RetornaInfCteDest(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            if (!string.IsNullOrEmpty(pCTeEnvio.cnpjcpfcodigodestinatario))
            {
                TCTeInfCteDest lInfCteDest = new TCTeInfCteDest();
                lInfCteDest.Item = pCTeEnvio.cnpjcpfcodigodestinatario;
                // A 14-character document is sent as CNPJ and any other length as CPF. For
                // example, a 14-character value becomes CNPJ, while an 11-character one, or even a
                // 13-character one, becomes CPF.
                lInfCteDest.ItemElementName = pCTeEnvio.cnpjcpfcodigodestinatario.Length == 14 ? ItemChoiceType4.CNPJ : ItemChoiceType4.CPF;
                lInfCteDest.IE = pCTeEnvio.inscricaoestadualdestinatario;
                lInfCteDest.xNome = pCTeEnvio.razaosocialdestinatario;
                // An empty phone becomes null, so XmlSerializer leaves the element out instead of
                // writing an empty fone.
                lInfCteDest.fone = (string.IsNullOrEmpty(pCTeEnvio.fonedestinatario) ? null : pCTeEnvio.fonedestinatario);

                if (pCTeEnvio.inscricaosuframadestinatario != null)
                {
                    // The SUFRAMA value is converted to text and trimmed, and a blank result
                    // becomes null. When the column itself is null, ISUF is never assigned.
                    lInfCteDest.ISUF = string.IsNullOrEmpty(pCTeEnvio.inscricaosuframadestinatario.ToString().Trim()) ? null : pCTeEnvio.inscricaosuframadestinatario.ToString().Trim();
                }
                lInfCteDest.enderDest = RetornaEnderecoGenerico(pCTeEnvio, TipoPessoaCTe.Destinatario);
                lInfCteDest.email = pCTeEnvio.emaildestinatario;
                return lInfCteDest;
            }
            return null;
        }

        /// <summary>
        /// Emitter data comes straight from the row. The regime code column is mapped onto the TCRT
        /// enum by EnumValueOf.
        /// </summary>
        private TCTeInfCteEmit RetornaInfCteEmit(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            return new TCTeInfCteEmit()
            {
                CNPJ = pCTeEnvio.cnpjemitente,
                IE = pCTeEnvio.inscricaoestadualemitente,
                IEST = pCTeEnvio.inscricaoestadualemitenteST,
                xNome = pCTeEnvio.nomeempresa,
                enderEmit = RetornaEnderEmit(pCTeEnvio),
                CRT = pCTeEnvio.codigoregimetributario.EnumValueOf<TCRT>()
            };
        }

        /// <summary>
        /// The emitter address uses TEndeEmi, whose UF enum is TUF_sem_EX. The other parties use
        /// TEndereco with TUf.
        /// </summary>
        private TEndeEmi RetornaEnderEmit(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            return new TEndeEmi()
            {
                xLgr = pCTeEnvio.enderecoemitente,
                nro = pCTeEnvio.numeroenderecoemitente,
                xCpl = pCTeEnvio.complementoemitente,
                xBairro = pCTeEnvio.bairroemitente,
                cMun = pCTeEnvio.codigoibgecidadeemitente.ToString(),
                xMun = pCTeEnvio.cidadeemitente,
                CEP = pCTeEnvio.cepemitente,
                UF = pCTeEnvio.ufemitente.EnumValueOf<TUF_sem_EX>()
            };
        }

        /// <summary>
        /// Follows the recipient's pattern: null when there is no document number, CNPJ or CPF
        /// chosen by a length of 14, and the address taken from the expedidor columns.
        /// </summary>
        private TCTeInfCteExped RetornaInfCteExped(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            if (!string.IsNullOrEmpty(pCTeEnvio.cnpjcpfcodigoexpedidor))
            {
                return new TCTeInfCteExped()
                {
                    Item = pCTeEnvio.cnpjcpfcodigoexpedidor,
                    ItemElementName = pCTeEnvio.cnpjcpfcodigoexpedidor.Length == 14 ? ItemChoiceType2.CNPJ : ItemChoiceType2.CPF,
                    IE = pCTeEnvio.inscricaoestadualexpedidor,
                    xNome = pCTeEnvio.razaosocialexpedidor,
                    fone = pCTeEnvio.foneexpedidor,
                    enderExped = RetornaEnderecoGenerico(pCTeEnvio, TipoPessoaCTe.Expedidor),
                    email = pCTeEnvio.emailexpedidor
                };
            }
            return null;
        }

        /// <summary>
        /// Fills the ide group. Codes held as nullable integers fall back to 0 before enum
        /// conversion. The local date-times dhEmi and dhCont come from the database function, not
        /// from C# formatting.
        /// </summary>
        private TCTeInfCteIde RetornaInfCteIde(Transacao pTransacao, LogIncluir plog, fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            TCTeInfCteIde lCteInfCteIde = new TCTeInfCteIde()
            {
                cUF = (pCTeEnvio.codigoibgeuf ?? 0).EnumValueOf<TCodUfIBGE>(),
                cCT = pCTeEnvio.chaveacesso.Substring(35, 8),
                CFOP = "" + pCTeEnvio.naturezaoperacao,
                natOp = pCTeEnvio.naturezaoperacaodescricao,
                mod = pCTeEnvio.modelo.EnumValueOf<TModCT>(),
                serie = pCTeEnvio.seriesigla,
                nCT = "" + pCTeEnvio.numero,
                dhEmi = new fnc_define_horariolocalFuncao(pTransacao.getContext()).Executar(pCTeEnvio.grupo.Value, pCTeEnvio.empresa.Value, pCTeEnvio.filial.Value, 2, pCTeEnvio.dtemissao, 1, 1, 5),
                tpImp = (pCTeEnvio.orientacaoformulario ?? 0).EnumValueOf<TCTeInfCteIdeTpImp>(),
                tpEmis = pCTeEnvio.formaemissao.EnumValueOf<TCTeInfCteIdeTpEmis>(),
                cDV = pCTeEnvio.digitochaveacesso,
                tpAmb = (pCTeEnvio.ambienteemissao ?? 0).EnumValueOf<TAmb>(),
                tpCTe = (pCTeEnvio.tipocte ?? 0).EnumValueOf<TFinCTe>(),
                procEmi = (pCTeEnvio.processoemissao ?? 0).EnumValueOf<TProcEmi>(),
                verProc = pCTeEnvio.versaosistema
            };

            // indGlobalizado is optional. XmlSerializer writes it only when
            // indGlobalizadoSpecified is true, so both are set together and only for indicator
            // value 1.
            if (pCTeEnvio.indicadorcteglobalizado == 1)
            {
                lCteInfCteIde.indGlobalizadoSpecified = true;
                lCteInfCteIde.indGlobalizado = TCTeInfCteIdeIndGlobalizado.Item1;
            }

            // The sending municipality is the emitter's city. cMunEnv uses the same empty-string
            // concatenation as CFOP, so a null code becomes empty text.
            lCteInfCteIde.cMunEnv = "" + pCTeEnvio.codigoibgecidadeemitente;
            lCteInfCteIde.xMunEnv = pCTeEnvio.cidadeemitente;
            lCteInfCteIde.UFEnv = pCTeEnvio.ufemitente.EnumValueOf<TUf>();
            // tipofretemodal is a text code. The same value later chooses the modal builder in
            // GerarXmlModal, which handles '01' and '06'.
            lCteInfCteIde.modal = pCTeEnvio.tipofretemodal.EnumValueOf<TModTransp>();
            lCteInfCteIde.tpServ = (pCTeEnvio.tiposervico ?? 0).EnumValueOf<TCTeInfCteIdeTpServ>();
            lCteInfCteIde.cMunIni = "" + pCTeEnvio.codigoibgecidadeinicio;
            lCteInfCteIde.xMunIni = pCTeEnvio.cidadeinicio;
            lCteInfCteIde.UFIni = pCTeEnvio.ufinicio.EnumValueOf<TUf>();
            lCteInfCteIde.cMunFim = "" + pCTeEnvio.codigoibgecidadefim;
            lCteInfCteIde.xMunFim = pCTeEnvio.cidadefim;
            lCteInfCteIde.UFFim = pCTeEnvio.uffim.EnumValueOf<TUf>();
            lCteInfCteIde.retira = (pCTeEnvio.clienteretiradestino ?? 0).EnumValueOf<TCTeInfCteIdeRetira>();
            lCteInfCteIde.indIEToma = (pCTeEnvio.indicadorIEtomador ?? 0).EnumValueOf<TCTeInfCteIdeIndIEToma>();

            // Item holds either a Toma3 or a Toma4 object; RetornaInfCteIdeToma decides which from
            // tomadorservico.
            lCteInfCteIde.Item = RetornaInfCteIdeToma(pCTeEnvio);

            // contingencia is read with .Value, so it must not be null even outside contingency.
            // dhCont and xJust are filled only when the flag is true and formaemissao is the
            // string '5'.
            if (pCTeEnvio.contingencia.Value && pCTeEnvio.formaemissao == "5")
            {
                lCteInfCteIde.dhCont = new fnc_define_horariolocalFuncao(pTransacao.getContext()).Executar(pCTeEnvio.grupo.Value, pCTeEnvio.empresa.Value, pCTeEnvio.filial.Value, 2, pCTeEnvio.datahoracontingencia, 1, 1, 5);
                lCteInfCteIde.xJust = string.IsNullOrEmpty(pCTeEnvio.motivocontingencia) ? null : pCTeEnvio.motivocontingencia.ToString().Trim();
            }

            return lCteInfCteIde;
        }

        /// <summary>
        /// Returns the payer choice. Codes 0 to 3 send only the code in a Toma3. Any other value
        /// becomes code Item4 with the payer's full identification and address. Example:
        /// tomadorservico 2 yields a Toma3 with that code, while 4 yields a Toma4 built from the
        /// tomador columns. tomadorservico is read with .Value and must be present.
        /// </summary>
        private object RetornaInfCteIdeToma(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            if (pCTeEnvio.tomadorservico.Value.In(0, 1, 2, 3))
            {
                return new TCTeInfCteIdeToma3()
                {
                    toma = pCTeEnvio.tomadorservico.Value.EnumValueOf<TCTeInfCteIdeToma3Toma>()
                };
            }
            // In this branch cnpjcpfcodigotomador must not be null, since its Length picks CNPJ or
            // CPF. Fantasy name and phone are trimmed, and blank values become null.
            return new TCTeInfCteIdeToma4()
            {
                toma = TCTeInfCteIdeToma4Toma.Item4,
                Item = pCTeEnvio.cnpjcpfcodigotomador,
                ItemElementName = pCTeEnvio.cnpjcpfcodigotomador.Length == 14 ? ItemChoiceType.CNPJ : ItemChoiceType.CPF,
                IE = pCTeEnvio.inscricaoestadualtomador,
                xNome = pCTeEnvio.razaosocialtomador,
                xFant = (string.IsNullOrEmpty(pCTeEnvio.nomefantasiatomador) ? null : pCTeEnvio.nomefantasiatomador.ToString().Trim()),
                fone = (string.IsNullOrEmpty(pCTeEnvio.fonetomador) ? null : pCTeEnvio.fonetomador.ToString().Trim()),
                enderToma = RetornaEnderecoGenerico(pCTeEnvio, TipoPessoaCTe.Tomador),
                email = pCTeEnvio.emailtomador
            };
        }

        /// <summary>
        /// vTotTrib comes from somaValorIcms, which must have a value. An empty ICMS observation
        /// becomes null, so infAdFisco is left out.
        /// </summary>
        private TCTeInfCteImp RetornaInfCteImp(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            return new TCTeInfCteImp()
            {
                vTotTrib = pCTeEnvio.somaValorIcms.Value.ToXmlValue(),
                infAdFisco = (string.IsNullOrEmpty(pCTeEnvio.observacaoicms) ? null : pCTeEnvio.observacaoicms),
                ICMS = RetornaImpICMS(pCTeEnvio),
                ICMSUFFim = RetornaImpICMSFim(pCTeEnvio)
            };
        }

        /// <summary>
        /// Picks the ICMS variant from the group name stored in gruposituacaotributariaxml. An
        /// unknown or null name returns null instead of an empty TImp, so the ICMS element is left
        /// out entirely.
        /// </summary>
        private TImp RetornaImpICMS(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            TImp lImp = new TImp();

            //Situação Tributária
            switch (pCTeEnvio.gruposituacaotributariaxml)
            {
                case "ICMS00":
                    lImp.Item = RetornaImpICMS00(pCTeEnvio);
                    break;
                case "ICMS20":
                    lImp.Item = RetornaImpICMS20(pCTeEnvio);
                    break;
                case "ICMS45":
                    lImp.Item = RetornaImpICMS45(pCTeEnvio);
                    break;
                case "ICMS60":
                    lImp.Item = RetornaImpICMS60(pCTeEnvio);
                    break;
                case "ICMS90":
                    lImp.Item = RetornaImpICMS90(pCTeEnvio);
                    break;
                case "ICMSOutraUF":
                    lImp.Item = RetornaImpICMOutraUF(pCTeEnvio);
                    break;
                case "ICMSSN":
                    lImp.Item = RetornaImpICMSSN(pCTeEnvio);
                    break;
                default:
                    lImp = null;
                    break;
            }

            return lImp;
        }

        /// <summary>
        /// CST 00 with base, rate and tax value. Each is read with .Value and must be present.
        /// </summary>
        private TImpICMS00 RetornaImpICMS00(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            return new TImpICMS00()
            {
                CST = TImpICMS00CST.Item00,
                vBC = pCTeEnvio.valorbasecalculoicms.Value.ToXmlValue(),
                pICMS = pCTeEnvio.percaliquotaicms.Value.ToXmlValue(),
                vICMS = pCTeEnvio.valoricms.Value.ToXmlValue()
            };
        }

        /// <summary>
        /// The row holds the percentage of the base that remains, while pRedBC is computed as 100
        /// minus that value. Example: percbasecalculoicms 80 gives pRedBC 20, and 100 gives 0.
        /// </summary>
        private TImpICMS20 RetornaImpICMS20(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            return new TImpICMS20()
            {
                CST = TImpICMS20CST.Item20,
                pRedBC = (100 - pCTeEnvio.percbasecalculoicms.Value).ToXmlValue(),
                vBC = pCTeEnvio.valorbasecalculoicms.Value.ToXmlValue(),
                pICMS = pCTeEnvio.percaliquotaicms.Value.ToXmlValue(),
                vICMS = pCTeEnvio.valoricms.Value.ToXmlValue()
            };
        }

        /// <summary>
        /// CST is not fixed here: situacaotributariaicms is mapped onto the TImpICMS45CST enum, so
        /// only codes that enum declares can be used.
        /// </summary>
        private TImpICMS45 RetornaImpICMS45(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            return new TImpICMS45()
            {
                CST = pCTeEnvio.situacaotributariaicms.EnumValueOf<TImpICMS45CST>()
            };
        }

        /// <summary>
        /// Sends the retained substitution base, tax, rate and presumed credit. All four columns
        /// are read with .Value and must be present.
        /// </summary>
        private TImpICMS60 RetornaImpICMS60(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            return new TImpICMS60()
            {
                CST = TImpICMS60CST.Item60,
                vBCSTRet = pCTeEnvio.valorbasecalculoicmssubstituicaotributaria.Value.ToXmlValue(),
                vICMSSTRet = pCTeEnvio.valoricmssubstituicaotributaria.Value.ToXmlValue(),
                pICMSSTRet = pCTeEnvio.percaliquotaicmssubstituicaotributaria.Value.ToXmlValue(),
                vCred = pCTeEnvio.valorcreditopresumido.Value.ToXmlValue()
            };
        }

        /// <summary>
        /// pRedBC is sent only when percbasecalculoicms is present and non-zero, and then the
        /// stored value is sent directly. Example: 0 or null leaves the element out, and 15 sends
        /// 15. The other four amounts must be present.
        /// </summary>
        private TImpICMS90 RetornaImpICMS90(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            return new TImpICMS90
            {
                CST = TImpICMS90CST.Item90,
                pRedBC = (pCTeEnvio.percbasecalculoicms != null && pCTeEnvio.percbasecalculoicms != 0 ? pCTeEnvio.percbasecalculoicms.Value.ToXmlValue() : null),
                vBC = pCTeEnvio.valorbasecalculoicms.Value.ToXmlValue(),
                pICMS = pCTeEnvio.percaliquotaicms.Value.ToXmlValue(),
                vICMS = pCTeEnvio.valoricms.Value.ToXmlValue(),
                vCred = pCTeEnvio.valorcreditopresumido.Value.ToXmlValue()
            };
        }

        /// <summary>
        /// Here missing amounts become 0 instead of throwing, and the reduction is left out when it
        /// is null or zero. Example: a row with only valoricmsoutrauf set sends base 0, rate 0 and
        /// that tax value.
        /// </summary>
        private TImpICMSOutraUF RetornaImpICMOutraUF(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            return new TImpICMSOutraUF()
            {
                CST = TImpICMSOutraUFCST.Item90,
                pRedBCOutraUF = (pCTeEnvio.percreducaobasecalculoicmsoutrauf != null && pCTeEnvio.percreducaobasecalculoicmsoutrauf != 0 ? pCTeEnvio.percreducaobasecalculoicmsoutrauf.Value.ToXmlValue() : null),
                vBCOutraUF = (pCTeEnvio.valorbasecalculooicmsutrauf ?? 0).ToXmlValue(),
                pICMSOutraUF = (pCTeEnvio.percaliquotaicmsoutrauf ?? 0).ToXmlValue(),
                vICMSOutraUF = (pCTeEnvio.valoricmsoutrauf ?? 0).ToXmlValue()
            };
        }

        /// <summary>
        /// Only the fixed indicator Item1 is sent; no amounts are read from the row.
        /// </summary>
        private TImpICMSSN RetornaImpICMSSN(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            return new TImpICMSSN()
            {
                indSN = TImpICMSSNIndSN.Item1
            };
        }

        /// <summary>
        /// Builds the autXML entries from the JSON array in autXML, using each entry's valor as the
        /// document number. The list is created lazily, so an empty array returns null and no
        /// autXML element is written.
        /// </summary>
        private List<TCTeInfCteAutXML> RetornaAutXML(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            List<TCTeInfCteAutXML> autXMLs = null;
            if (!string.IsNullOrEmpty(pCTeEnvio.autXML))
            {
                var jsonSerialiser = new JavaScriptSerializer();
                var lista = jsonSerialiser.Deserialize<List<Generico>>(pCTeEnvio.autXML);

                foreach (var item in lista)
                {
                    if (autXMLs == null)
                    {
                        autXMLs = new List<TCTeInfCteAutXML>();
                    }

                    TCTeInfCteAutXML temp = new TCTeInfCteAutXML();
                    // Length 14 selects CNPJ and anything else CPF. valor must not be null, since
                    // the Length of the converted text is read.
                    if (Convert.ToString(item.valor).Length == 14)
                    {
                        temp.ItemElementName = ItemChoiceType8.CNPJ;
                    }
                    else
                    {
                        temp.ItemElementName = ItemChoiceType8.CPF;
                    }

                    temp.Item = Convert.ToString(item.valor);
                    autXMLs.Add(temp);
                } 
            }
            return autXMLs;
        }

        /// <summary>
        /// The destination-state sharing group is sent only when its base is positive; a null or
        /// zero base returns null. Once the base is positive, all six other columns are read with
        /// .Value and must be present.
        /// </summary>
        private TCTeInfCteImpICMSUFFim RetornaImpICMSFim(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            TCTeInfCteImpICMSUFFim lCTeInfCteImpICMSUFFim = new TCTeInfCteImpICMSUFFim();

            if (pCTeEnvio.valorbasecalculoufterminoprestacao > 0)
            {
                lCTeInfCteImpICMSUFFim.vBCUFFim = pCTeEnvio.valorbasecalculoufterminoprestacao.Value.ToXmlValue();
                lCTeInfCteImpICMSUFFim.pFCPUFFim = pCTeEnvio.percicmsfundocombatepobreza.Value.ToXmlValue();
                lCTeInfCteImpICMSUFFim.pICMSUFFim = pCTeEnvio.aliquotainternaufterminoprestacao.Value.ToXmlValue();
                lCTeInfCteImpICMSUFFim.pICMSInter = pCTeEnvio.aliquotainterestadualufenvolvidas.Value.ToXmlValue();
                lCTeInfCteImpICMSUFFim.vFCPUFFim = pCTeEnvio.valoricmsfundocombatepobreza.Value.ToXmlValue();
                lCTeInfCteImpICMSUFFim.vICMSUFFim = pCTeEnvio.valoricmspartilhaufterminoprestacao.Value.ToXmlValue();
                lCTeInfCteImpICMSUFFim.vICMSUFIni = pCTeEnvio.valoricmspartilhaufinicioprestacao.Value.ToXmlValue();

                return lCTeInfCteImpICMSUFFim;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// For a complement CT-e only the key of the complemented document is sent.
        /// </summary>
        private TCTeInfCteInfCteComp RetornaInfCteInfCteComp(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            return new TCTeInfCteInfCteComp()
            {
                chCTe = pCTeEnvio.chaveacessoctecomplementado
            };
        }

        /// <summary>
        /// Sends the replaced document's key, plus indAlteraToma only for indicator 1. Setting
        /// Specified to false keeps XmlSerializer from writing the enum value at all.
        /// </summary>
        private TCTeInfCteInfCTeNormInfCteSub RetornaInfCTeNormInfCteSub(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            TCTeInfCteInfCTeNormInfCteSub lInfCTeNormInfCteSub = new TCTeInfCteInfCTeNormInfCteSub();
            lInfCTeNormInfCteSub.chCte = pCTeEnvio.chaveacessoctesubstituido;
            if (pCTeEnvio.indicadoralteratomador == 1)
            {
                lInfCTeNormInfCteSub.indAlteraToma = TCTeInfCteInfCTeNormInfCteSubIndAlteraToma.Item1;
                lInfCTeNormInfCteSub.indAlteraTomaSpecified = true;
            }
            else
            {
                lInfCTeNormInfCteSub.indAlteraTomaSpecified = false;
            }
            return lInfCTeNormInfCteSub;
        }

        /// <summary>
        /// Chooses how the payer's ICMS document is referenced. With no NF-e key, a paper note
        /// reference is built from the nfentrada columns, and cnpjcpfcodigonfentrada,
        /// valornfentrada and dtemissaonfentrada are all dereferenced and must be present. With a
        /// key, only that key is sent under refNFe.
        /// </summary>
        private TCTeInfCteInfCTeNormInfCteSubTomaICMS RetornaInfCTeNormInfCteSubTomaICMS(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            TCTeInfCteInfCTeNormInfCteSubTomaICMS lInfCTeNormInfCteSubTomaICMS = new TCTeInfCteInfCTeNormInfCteSubTomaICMS();

            if (string.IsNullOrEmpty(pCTeEnvio.chaveacessonfeentrada))
            {
                lInfCTeNormInfCteSubTomaICMS.ItemElementName = ItemChoiceType7.refNF;
                TCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF tCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF = new TCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF();
                tCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF.ItemElementName = pCTeEnvio.cnpjcpfcodigonfentrada.Length == 14 ? ItemChoiceType6.CNPJ : ItemChoiceType6.CPF;
                tCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF.Item = pCTeEnvio.cnpjcpfcodigonfentrada;
                tCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF.mod = pCTeEnvio.modelonfentrada.EnumValueOf<TModDoc>();
                tCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF.serie = pCTeEnvio.seriesiglanfentrada;
                tCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF.nro = pCTeEnvio.numeronfentrada.ToString();
                tCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF.valor = pCTeEnvio.valornfentrada.Value.ToXmlValue();
                // Dates go out as yyyy-MM-dd with no time part, the same format used by every date
                // this class formats itself.
                tCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF.dEmi = pCTeEnvio.dtemissaonfentrada.Value.ToString("yyyy-MM-dd");
                lInfCTeNormInfCteSubTomaICMS.Item = tCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF;
            }
            else
            {
                lInfCTeNormInfCteSubTomaICMS.ItemElementName = ItemChoiceType7.refNFe;
                lInfCTeNormInfCteSubTomaICMS.Item = pCTeEnvio.chaveacessonfeentrada;
            }
            return lInfCTeNormInfCteSubTomaICMS;
        }

        /// <summary>
        /// Technical-responsible group, present only when cnpjresptec is filled. Empty contact,
        /// e-mail and phone become null, so they are left out.
        /// </summary>
        private TCTeInfCteInfRespTec RetornaInfRespTec(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            TCTeInfCteInfRespTec lInfRespTec = null;
            if (!string.IsNullOrEmpty(pCTeEnvio.cnpjresptec))
            {
                lInfRespTec = new TCTeInfCteInfRespTec();
                lInfRespTec.CNPJ = pCTeEnvio.cnpjresptec;
                lInfRespTec.xContato = (!string.IsNullOrEmpty(pCTeEnvio.contatoresptec) ? pCTeEnvio.contatoresptec : null);
                lInfRespTec.email = (!string.IsNullOrEmpty(pCTeEnvio.emailresptec) ? pCTeEnvio.emailresptec : null);
                lInfRespTec.fone = (!string.IsNullOrEmpty(pCTeEnvio.foneresptec) ? pCTeEnvio.foneresptec : null);
                // hashCSRT is SHA-1 over the CSRT text followed directly by the access key,
                // encoded as Base64. SHA-1 yields 20 bytes, so the hash is always 28 characters.
                // idCSRT is sent only together with the hash, and only when indcsrt is non-empty.
                if (!string.IsNullOrEmpty(pCTeEnvio.csrt))
                {
                    // UTF8Encoding.ASCII resolves to the inherited static Encoding.ASCII, so any
                    // non-ASCII character is encoded as a question mark before hashing.
                    byte[] hashSourceValue = System.Text.UTF8Encoding.ASCII.GetBytes(pCTeEnvio.csrt + pCTeEnvio.chaveacesso);
                    using (var hasher = new SHA1CryptoServiceProvider())
                    {
                        byte[] hashDestValue = hasher.ComputeHash(hashSourceValue);
                        lInfRespTec.idCSRT = !string.IsNullOrEmpty(pCTeEnvio.indcsrt) ? pCTeEnvio.indcsrt : null;
                        lInfRespTec.hashCSRT = Convert.ToBase64String(hashDestValue);
                    }
                }
                else
                {
                    lInfRespTec.idCSRT = null;
                    lInfRespTec.hashCSRT = null;
                }
            }
            return lInfRespTec;
        }

        /// <summary>
        /// Builds the normal-service body, where tiposervico decides the document groups. Value 4
        /// sends neither infDoc nor docAnt and fills infServVinc instead. Value 3 sends docAnt
        /// without infDoc. Any other value, null included, sends both. infDoc and docAnt query the
        /// database through the caller's transaction.
        /// </summary>
        private TCTeInfCteInfCTeNorm RetornaInfCTeNorm(Transacao pTransacao, LogIncluir plog, fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            TCTeInfCteInfCTeNorm lInfCTeNorm = new TCTeInfCteInfCTeNorm();
            lInfCTeNorm.infCarga = RetornaInfCTeNormInfCarga(pCTeEnvio);

            if (pCTeEnvio.tiposervico == 4)
            {
                lInfCTeNorm.infDoc = null;
                lInfCTeNorm.docAnt = null;
            }
            else
            {
                if (pCTeEnvio.tiposervico != 3)
                {
                    lInfCTeNorm.infDoc = RetornaInfCTeNormInfDoc(pTransacao, plog, pCTeEnvio);
                }
                else
                {
                    lInfCTeNorm.infDoc = null;
                }
                lInfCTeNorm.docAnt = RetornaInfCTeNormEmiDocAnt(pTransacao, plog, pCTeEnvio);
            }
            // veicNovos is never filled by this builder.
            lInfCTeNorm.veicNovos = null;
            lInfCTeNorm.cobr = RetornaInfCTeNormCobr(pCTeEnvio);
            // infModal is always created, even when GerarXmlModal returns null for its content.
            lInfCTeNorm.infModal = RetornaInfCTeNormInfModal(pCTeEnvio);
            // These optional groups follow row flags: infCteSub only for tipocte 3, infGlobalizado
            // only for indicator 1 with non-empty text, and infServVinc only for tiposervico 4.
            lInfCTeNorm.infCteSub = ((pCTeEnvio.tipocte == 3) ? RetornaInfCTeNormInfCteSub(pCTeEnvio) : null);
            lInfCTeNorm.infGlobalizado = ((pCTeEnvio.indicadorcteglobalizado == 1) ? RetornaInfCTeNormInfGlobalizado(pCTeEnvio) : null);
            lInfCTeNorm.infServVinc = ((pCTeEnvio.tiposervico == 4) ? RetornaInfCTeNormInfServVinc(pTransacao, plog, pCTeEnvio) : null);
            return lInfCTeNorm;
        }

        /// <summary>
        /// Builds the cargo summary: total goods value, predominant product, the quantity list, and
        /// the insured value only when it is above zero.
        /// </summary>
        private TCTeInfCteInfCTeNormInfCarga RetornaInfCTeNormInfCarga(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            TCTeInfCteInfCTeNormInfCarga lInfCTeNormInfCarga = new TCTeInfCteInfCTeNormInfCarga();
            lInfCTeNormInfCarga.vCarga = pCTeEnvio.valortotalmercadoria.Value.ToXmlValue();
            lInfCTeNormInfCarga.proPred = pCTeEnvio.naturezamercadoria;
            lInfCTeNormInfCarga.infQ = RetornaInfCTeNormInfCargaInfQ(pCTeEnvio);
            if (pCTeEnvio.valortotalmercadoriaefeitoseguro > 0)
            {
                lInfCTeNormInfCarga.vCargaAverb = pCTeEnvio.valortotalmercadoriaefeitoseguro.Value.ToXmlValue();
            }
            return lInfCTeNormInfCarga;
        }

        /// <summary>
        /// Collects up to five quantity entries in a fixed order: quantidadem3, peso, pesoaferido,
        /// pesocubado, then quantidade. Each is added only when its amount is above zero, so null
        /// or zero amounts are skipped. Example: peso 1200 and quantidade 10, with the others null,
        /// give two entries with weight first. The list is returned even when empty.
        /// </summary>
        private List<TCTeInfCteInfCTeNormInfCargaInfQ> RetornaInfCTeNormInfCargaInfQ(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            List<TCTeInfCteInfCTeNormInfCargaInfQ> lInfCTeNormInfCargaInfQ = new List<TCTeInfCteInfCTeNormInfCargaInfQ>();

            if (pCTeEnvio.quantidadem3 > 0)
            {
                var infQ = new TCTeInfCteInfCTeNormInfCargaInfQ()
                {
                    cUnid = pCTeEnvio.unidademedidam3.EnumValueOf<TCTeInfCteInfCTeNormInfCargaInfQCUnid>(),
                    tpMed = pCTeEnvio.tipomedidam3,
                    qCarga = pCTeEnvio.quantidadem3.Value.ToXmlValue(4)
                };

                lInfCTeNormInfCargaInfQ.Add(infQ);
            }

            if (pCTeEnvio.peso > 0)
            {
                var infQ = new TCTeInfCteInfCTeNormInfCargaInfQ()
                {
                    cUnid = pCTeEnvio.unidademedidapeso.EnumValueOf<TCTeInfCteInfCTeNormInfCargaInfQCUnid>(),
                    tpMed = pCTeEnvio.tipomedidapeso,
                    qCarga = pCTeEnvio.peso.Value.ToXmlValue(4)
                };

                lInfCTeNormInfCargaInfQ.Add(infQ);
            }

            if (pCTeEnvio.pesoaferido > 0)
            {
                // The checked-weight entry takes its unit from unidademedidapeso, the same column
                // as the weight entry.
                var infQ = new TCTeInfCteInfCTeNormInfCargaInfQ()
                {
                    cUnid = pCTeEnvio.unidademedidapeso.EnumValueOf<TCTeInfCteInfCTeNormInfCargaInfQCUnid>(),
                    tpMed = pCTeEnvio.tipomedidapesoaferido,
                    qCarga = pCTeEnvio.pesoaferido.Value.ToXmlValue(4)
                };

                lInfCTeNormInfCargaInfQ.Add(infQ);
            }

            if (pCTeEnvio.pesocubado > 0)
            {
                var infQ = new TCTeInfCteInfCTeNormInfCargaInfQ()
                {
                    cUnid = pCTeEnvio.unidademedidapesocubado.EnumValueOf<TCTeInfCteInfCTeNormInfCargaInfQCUnid>(),
                    tpMed = pCTeEnvio.tipomedidapesocubado,
                    qCarga = pCTeEnvio.pesocubado.Value.ToXmlValue(4)
                };
                lInfCTeNormInfCargaInfQ.Add(infQ);
            }

            if (pCTeEnvio.quantidade > 0)
            {
                var infQ = new TCTeInfCteInfCTeNormInfCargaInfQ()
                {
                    cUnid = pCTeEnvio.unidademedida.EnumValueOf<TCTeInfCteInfCTeNormInfCargaInfQCUnid>(),
                    tpMed = pCTeEnvio.especiemercadoria,
                    qCarga = pCTeEnvio.quantidade.Value.ToXmlValue(4)
                };
                lInfCTeNormInfCargaInfQ.Add(infQ);
            }

            return lInfCTeNormInfCargaInfQ;
        }

        /// <summary>
        /// Loads the notes linked to this CT-e by the seven key columns and turns each into one
        /// infDoc item. Model 55 becomes infNFe and needs an access key; 00, 10 and 99 become
        /// infOutros; 01 and 04 become infNF. A missing model or any other code throws
        /// InvalidOperationException, which stops the whole generation instead of adding to
        /// Mensagens.
        /// </summary>
        private TCTeInfCteInfCTeNormInfDoc RetornaInfCTeNormInfDoc(Transacao pTransacao, LogIncluir plog, fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            TCTeInfCteInfCTeNormInfDoc lInfCTeNormInfDoc = new TCTeInfCteInfCTeNormInfDoc();

            List<conhecimento_notafiscal> lLConhecimentoNotafiscal = null;
            // The repository is disposed right after the query; ToList runs it while the
            // repository is still open.
            using (conhecimento_notafiscalRepositorio notafiscalRep = new conhecimento_notafiscalRepositorio(pTransacao.getContext()))
            {
                lLConhecimentoNotafiscal = notafiscalRep.Get(x => x.grupo == pCTeEnvio.grupo
                                                               && x.empresa == pCTeEnvio.empresa
                                                               && x.filial == pCTeEnvio.filial
                                                               && x.unidade == pCTeEnvio.unidade
                                                               && x.diferenciadornumero == pCTeEnvio.diferenciadornumero
                                                               && x.serie == pCTeEnvio.serie
                                                               && x.numero == pCTeEnvio.numero)
                                                               .ToList();
            }

            foreach (conhecimento_notafiscal x in lLConhecimentoNotafiscal)
            {
                // The model is required on every note. The first note without one throws, with its
                // number and the CT-e number in the message.
                if (x.modelo == null)
                {
                    throw new InvalidOperationException(string.Format("Modelo de Nota Fiscal não informado na NF {0} do CT-e {1}.", x.numeronotafiscal, pCTeEnvio.numero));
                }

                // "55".In(x.modelo) tests the fixed code against the note's model, the reverse of
                // the usual argument order.
                if ("55".In(x.modelo) && string.IsNullOrEmpty(x.chaveacessonfe))
                {
                    throw new InvalidOperationException(string.Format("Conhecimento {0}: Modelo da nota fiscal {1} é 55 (eletrônica) mas a Chave de Acesso do NFe não foi informada.", pCTeEnvio.numero, x.numeronotafiscal));
                }

                if ("55".In(x.modelo))
                {
                    lInfCTeNormInfDoc.Items.Add(RetornaInfCTeNormInfDocInfNFe(x));
                }
                else if ("00".In(x.modelo) || "10".In(x.modelo) || "99".In(x.modelo))
                {
                    lInfCTeNormInfDoc.Items.Add(RetornaInfCTeNormInfDocInfOutros(x));
                }
                else if ("01".In(x.modelo) || "04".In(x.modelo))
                {
                    lInfCTeNormInfDoc.Items.Add(RetornaInfCTeNormInfDocInfNF(x));
                }
                else
                {
                    throw new InvalidOperationException(string.Format("Modelo {0} da nota fiscal {1} inválido.", x.modelo, x.numeronotafiscal));
                }
            }

            return lInfCTeNormInfDoc;
        }

        /// <summary>
        /// Groups prior documents by issuer CNPJ/CPF and builds one emiDocAnt per issuer found in
        /// cadastro. Each group yields a single idDocAnt holding all of that issuer's documents:
        /// tipoemissao 1 as paper items, anything else as electronic keys. An issuer without a
        /// cadastro row is dropped. With no prior documents at all, the method returns null instead
        /// of an empty list.
        /// </summary>
        private List<TCTeInfCteInfCTeNormEmiDocAnt> RetornaInfCTeNormEmiDocAnt(Transacao pTransacao, LogIncluir plog, fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            List<TCTeInfCteInfCTeNormEmiDocAnt> eMIDocAnts = null;

            List<conhecimento_documentoanterior> LDocAnterior = null;
            using (conhecimento_documentoanteriorRepositorio lDocAnteriorRepositorio = new conhecimento_documentoanteriorRepositorio(pTransacao.getContext()))
            {
                LDocAnterior = lDocAnteriorRepositorio.Get(x => x.grupo == pCTeEnvio.grupo
                                                             && x.empresa == pCTeEnvio.empresa
                                                             && x.filial == pCTeEnvio.filial
                                                             && x.unidade == pCTeEnvio.unidade
                                                             && x.diferenciadornumero == pCTeEnvio.diferenciadornumero
                                                             && x.serie == pCTeEnvio.serie
                                                             && x.numero == pCTeEnvio.numero).ToList();
            }

            var nf = from doc in LDocAnterior
                     group doc by doc.cnpjcpfcodigoemissor into g
                     select new { CNPJCPFGrupo = g.Key, listaDoc = g };
            // nf is a deferred query over the in-memory list, so Any and the foreach each group it
            // again. That gives the same groups both times because LDocAnterior does not change in
            // between.
            if (nf.Any())
            {
                eMIDocAnts = new List<TCTeInfCteInfCTeNormEmiDocAnt>();
            }
            foreach (var x in nf)
            {
                List<TCTeInfCteInfCTeNormEmiDocAntIdDocAnt> lTCTeInfCteInfCTeNormEmiDocAntIdDocAntList = new List<TCTeInfCteInfCTeNormEmiDocAntIdDocAnt>();
                TCTeInfCteInfCTeNormEmiDocAntIdDocAnt tCTeInfCteInfCTeNormEmiDocAntIdDocAnt = new TCTeInfCteInfCTeNormEmiDocAntIdDocAnt();
                tCTeInfCteInfCTeNormEmiDocAntIdDocAnt.Items = new List<object>();
                foreach (conhecimento_documentoanterior doc in x.listaDoc)
                {
                    if (doc.tipoemissao == 1)
                    {
                        // tpDoc is found by member name, the text Item plus the model, so model
                        // '07' looks up Item07. Enum.Parse throws ArgumentException when no such
                        // member exists, and dtemissao must be present.
                        TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntPap tCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntPap = new TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntPap()
                        {
                            tpDoc = (TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntPapTpDoc)Enum.Parse(typeof(TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntPapTpDoc), "Item" + doc.modelo),
                            serie = doc.seriedocumento,
                            subser = doc.subseriedocumento,
                            nDoc = doc.numerodocumento,
                            dEmi = doc.dtemissao.Value.ToString("yyyy-MM-dd")
                        };
                        tCTeInfCteInfCTeNormEmiDocAntIdDocAnt.Items.Add(tCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntPap);
                    }
                    else
                    {
                        // Electronic prior documents contribute only their access key.
                        TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntEle iCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntEle = new TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntEle()
                        {
                            chCTe = doc.chaveacesso
                        };
                        tCTeInfCteInfCTeNormEmiDocAntIdDocAnt.Items.Add(iCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntEle);
                    }
                }
                lTCTeInfCteInfCTeNormEmiDocAntIdDocAntList.Add(tCTeInfCteInfCTeNormEmiDocAntIdDocAnt);
                // cadastro is looked up by the issuer key alone. Each group opens its own
                // repository on the same transaction context.
                cadastro cad = null;
                using (cadastroRepositorio cadastroRep = new cadastroRepositorio(pTransacao.getContext()))
                {
                    cad = cadastroRep.Find(x.CNPJCPFGrupo);
                }
                if (cad != null)
                {
                    // UF is parsed from the cadastro text by member name, so it must match a TUf
                    // member exactly. razaosocial is trimmed.
                    TCTeInfCteInfCTeNormEmiDocAnt lTCTeInfCteInfCTeNormEmiDocAnt = new TCTeInfCteInfCTeNormEmiDocAnt()
                    {
                        Item = x.CNPJCPFGrupo,
                        IE = cad.inscricaoestadual,
                        UF = (TUf)Enum.Parse(typeof(TUf), cad.uf),
                        xNome = cad.razaosocial.ToString().Trim(),
                        idDocAnt = lTCTeInfCteInfCTeNormEmiDocAntIdDocAntList
                    };
                    eMIDocAnts.Add(lTCTeInfCteInfCTeNormEmiDocAnt);
                }
            }
            return eMIDocAnts;
        }


        /// <summary>
        /// Builds a paper note item. Optional fields are set only when the source has a value. dEmi
        /// falls back to the date in dtFilial, and nCFOP to 5102 when naturezaoperacao is null.
        /// </summary>
        private TCTeInfCteInfCTeNormInfDocInfNF RetornaInfCTeNormInfDocInfNF(conhecimento_notafiscal pConhecimentoNF)
        {
            TCTeInfCteInfCTeNormInfDocInfNF tCTeInfCteInfCTeNormInfDocInfNF = new TCTeInfCteInfCTeNormInfDocInfNF();

            if (!string.IsNullOrEmpty(pConhecimentoNF.numeroromaneio))
            {
                tCTeInfCteInfCTeNormInfDocInfNF.nRoma = pConhecimentoNF.numeroromaneio.Trim();
            }

            if (!string.IsNullOrEmpty(pConhecimentoNF.numeropedido))
            {
                tCTeInfCteInfCTeNormInfDocInfNF.nPed = pConhecimentoNF.numeropedido.Trim();
            }

            if (pConhecimentoNF.modelo != null)
            {
                tCTeInfCteInfCTeNormInfDocInfNF.mod = pConhecimentoNF.modelo.EnumValueOf<TModNF>();
            }

            tCTeInfCteInfCTeNormInfDocInfNF.serie = pConhecimentoNF.serienotafiscal;
            tCTeInfCteInfCTeNormInfDocInfNF.nDoc = pConhecimentoNF.numeronotafiscal.ToString();
            if (pConhecimentoNF.dtemissao.HasValue)
            {
                tCTeInfCteInfCTeNormInfDocInfNF.dEmi = pConhecimentoNF.dtemissao.Value.ToString("yyyy-MM-dd");
            }
            else
            {
                tCTeInfCteInfCTeNormInfDocInfNF.dEmi = this.dtFilial.ToString("yyyy-MM-dd");
            }

            if (pConhecimentoNF.valorbasecalculoicms.HasValue)
            {
                tCTeInfCteInfCTeNormInfDocInfNF.vBC = pConhecimentoNF.valorbasecalculoicms.Value.ToXmlValue();
            }

            if (pConhecimentoNF.valoricms.HasValue)
            {
                tCTeInfCteInfCTeNormInfDocInfNF.vICMS = pConhecimentoNF.valoricms.Value.ToXmlValue();
            }

            if (pConhecimentoNF.valorbasecalculoicmssubstituicaotributaria.HasValue)
            {
                tCTeInfCteInfCTeNormInfDocInfNF.vBCST = pConhecimentoNF.valorbasecalculoicmssubstituicaotributaria.Value.ToXmlValue();
            }

            if (pConhecimentoNF.valoricmssubstituicaotributaria.HasValue)
            {
                tCTeInfCteInfCTeNormInfDocInfNF.vST = pConhecimentoNF.valoricmssubstituicaotributaria.Value.ToXmlValue();
            }

            if (pConhecimentoNF.valorproduto.HasValue)
            {
                tCTeInfCteInfCTeNormInfDocInfNF.vProd = pConhecimentoNF.valorproduto.Value.ToXmlValue();
            }

            if (pConhecimentoNF.valormercadoria.HasValue)
            {
                tCTeInfCteInfCTeNormInfDocInfNF.vNF = pConhecimentoNF.valormercadoria.Value.ToXmlValue();
            }

            if (pConhecimentoNF.peso.HasValue)
            {
                // Weight uses three decimals and the invariant culture, so 12.5 becomes '12.500'
                // with a dot whatever the server's locale.
                tCTeInfCteInfCTeNormInfDocInfNF.nPeso = pConhecimentoNF.peso.Value.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture);
            }

            tCTeInfCteInfCTeNormInfDocInfNF.nCFOP = pConhecimentoNF.naturezaoperacao.GetValueOrDefault(5102).ToString();
            tCTeInfCteInfCTeNormInfDocInfNF.Items = null;
            return tCTeInfCteInfCTeNormInfDocInfNF;
        }

        /// <summary>
        /// Electronic note item holding only the NF-e access key, which RetornaInfCTeNormInfDoc has
        /// already checked is non-empty.
        /// </summary>
        private TCTeInfCteInfCTeNormInfDocInfNFe RetornaInfCTeNormInfDocInfNFe(conhecimento_notafiscal pConhecimentoNF)
        {
            return new TCTeInfCteInfCTeNormInfDocInfNFe()
            {
                chave = pConhecimentoNF.chaveacessonfe,
                Items = null
            };
        }

        /// <summary>
        /// Builds an other-document item. vDocFisc is skipped when the product value is null or
        /// zero. descOutros is sent for every model except 99 and null. Example: model 10 with
        /// valorproduto 0 gets a description but no value.
        /// </summary>
        private TCTeInfCteInfCTeNormInfDocInfOutros RetornaInfCTeNormInfDocInfOutros(conhecimento_notafiscal pConhecimentoNF)
        {
            TCTeInfCteInfCTeNormInfDocInfOutros tCTeInfCteInfCTeNormInfDocInfOutros = new TCTeInfCteInfCTeNormInfDocInfOutros();
            tCTeInfCteInfCTeNormInfDocInfOutros.nDoc = pConhecimentoNF.numeronotafiscal.ToString();
            if (pConhecimentoNF.modelo != null)
            {
                tCTeInfCteInfCTeNormInfDocInfOutros.tpDoc = pConhecimentoNF.modelo.EnumValueOf<TCTeInfCteInfCTeNormInfDocInfOutrosTpDoc>();
            }
            if (pConhecimentoNF.dtemissao.HasValue)
            {
                tCTeInfCteInfCTeNormInfDocInfOutros.dEmi = pConhecimentoNF.dtemissao.Value.ToString("yyyy-MM-dd");
            }
            else
            {
                tCTeInfCteInfCTeNormInfDocInfOutros.dEmi = this.dtFilial.ToString("yyyy-MM-dd");
            }
            if (pConhecimentoNF.valorproduto.HasValue && pConhecimentoNF.valorproduto != 0)
            {
                tCTeInfCteInfCTeNormInfDocInfOutros.vDocFisc = pConhecimentoNF.valorproduto.Value.ToXmlValue();
            }
            if (pConhecimentoNF.modelo != null && pConhecimentoNF.modelo != "99")
            {
                tCTeInfCteInfCTeNormInfDocInfOutros.descOutros = pConhecimentoNF.descricaooutros;
            }
            tCTeInfCteInfCTeNormInfDocInfOutros.Items = null;
            return tCTeInfCteInfCTeNormInfDocInfOutros;
        }

        /// <summary>
        /// Builds billing from the JSON array in duplicatas. Each entry becomes one dup: nome as
        /// its number, valornumerico as its amount and valordatahora as its due date, and both of
        /// the last two must be present. No invoice group is sent, and an empty array leaves cobr
        /// null.
        /// </summary>
        private TCTeInfCteInfCTeNormCobr RetornaInfCTeNormCobr(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            TCTeInfCteInfCTeNormCobr cob = null;
            if (!string.IsNullOrEmpty(pCTeEnvio.duplicatas))
            {
                var jsonSerialiser = new JavaScriptSerializer();
                var lista = jsonSerialiser.Deserialize<List<Generico>>(pCTeEnvio.duplicatas);

                foreach (var gen in lista)
                {
                    if (cob == null)
                    {
                        cob = new TCTeInfCteInfCTeNormCobr();
                        cob.fat = null;
                    }
                    TCTeInfCteInfCTeNormCobrDup tDupl = new TCTeInfCteInfCTeNormCobrDup();
                    tDupl.nDup = gen.nome;
                    tDupl.vDup = gen.valornumerico.Value.ToXmlValue();
                    tDupl.dVenc = gen.valordatahora.Value.ToString("yyyy-MM-dd");

                    cob.dup.Add(tDupl);
                }
            }
            return cob;
        }

        /// <summary>
        /// Returns the globalized-CT-e observations only when there is text. If the indicator is
        /// set but the text is empty, infGlobalizado is left out.
        /// </summary>
        private TCTeInfCteInfCTeNormInfGlobalizado RetornaInfCTeNormInfGlobalizado(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            if (!string.IsNullOrEmpty(pCTeEnvio.observacoescteglobalizado))
            {
                return new TCTeInfCteInfCTeNormInfGlobalizado()
                {
                    xObs = pCTeEnvio.observacoescteglobalizado
                };
            }
            return null;
        }

        /// <summary>
        /// versaoModal is fixed at 4.00, the same as the infCte version, and Any receives the modal
        /// XML as a raw element.
        /// </summary>
        private TCTeInfCteInfCTeNormInfModal RetornaInfCTeNormInfModal(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            return new TCTeInfCteInfCTeNormInfModal()
            {
                versaoModal = "4.00",
                Any = GerarXmlModal(pCTeEnvio)
            };
        }

        /// <summary>
        /// Builds the modal XML: tipofretemodal '01' uses XmlModal, '06' uses XmlMultiModal, and
        /// any other code returns null. Messages from either builder are merged into Mensagens.
        /// Road data must also pass ValidarModal, while the multimodal object is only checked for
        /// null. The object is serialized and reparsed, and its root element is returned;
        /// GerarEnvioCTe later edits the rodo tag text.
        /// </summary>
        private XmlElement GerarXmlModal(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            if (pCTeEnvio.tipofretemodal == "01")
            {
                XmlModal lXmlModal = new XmlModal();
                rodo lRodo = lXmlModal.RetornaModalRodoviario(pCTeEnvio);

                if (lXmlModal.Mensagens.Count > 0)
                {
                    // The builder's messages are copied before validation, so they precede any
                    // that ValidarModal adds.
                    this.Mensagens.AddRange(lXmlModal.Mensagens);
                }

                if (ValidarModal(pCTeEnvio, lRodo))
                {
                    string lXml = lRodo.Serialize();

                    XmlDocument lXmlDocument = new XmlDocument();
                    lXmlDocument.LoadXml(lXml);
                    // The root of this separate document is returned and goes into infModal.Any.
                    return lXmlDocument.DocumentElement;
                }
                else
                {
                    return null;
                }
            }

            if (pCTeEnvio.tipofretemodal == "06")
            {
                XmlMultiModal lXmlModal = new XmlMultiModal();
                multimodal lMultiModal = lXmlModal.RetornaMultiModal(pCTeEnvio);

                if (lXmlModal.Mensagens.Count > 0)
                {
                    this.Mensagens.AddRange(lXmlModal.Mensagens);
                }

                if (lMultiModal != null)
                {
                    string lXml = lMultiModal.Serialize();

                    XmlDocument lXmlDocument = new XmlDocument();
                    lXmlDocument.LoadXml(lXml);
                    return lXmlDocument.DocumentElement;
                }
                else
                {
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// For linked services, reloads the prior documents and sends the key of the one with
        /// sequencia 1 as the multimodal CT-e. Example: prior documents with sequencias 1, 2 and 3
        /// give a one-item list holding the key of the first. Without a sequencia 1 the result is
        /// null.
        /// </summary>
        private List<TCTeInfCteInfCTeNormInfCTeMultimodal> RetornaInfCTeNormInfServVinc(Transacao pTransacao, LogIncluir plog, fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            List<conhecimento_documentoanterior> lLDocAnterior = null;
            using (conhecimento_documentoanteriorRepositorio lDocAnteriorRepositorio = new conhecimento_documentoanteriorRepositorio(pTransacao.getContext()))
            {
                lLDocAnterior = lDocAnteriorRepositorio.Get(x => x.grupo == pCTeEnvio.grupo
                                                             && x.empresa == pCTeEnvio.empresa
                                                             && x.filial == pCTeEnvio.filial
                                                             && x.unidade == pCTeEnvio.unidade
                                                             && x.diferenciadornumero == pCTeEnvio.diferenciadornumero
                                                             && x.serie == pCTeEnvio.serie
                                                             && x.numero == pCTeEnvio.numero).ToList();
            }

            if (lLDocAnterior.Exists(x => x.sequencia == 1))
            {
                return new List<TCTeInfCteInfCTeNormInfCTeMultimodal>()
                {
                    new TCTeInfCteInfCTeNormInfCTeMultimodal()
                    {
                        // If several rows have sequencia 1, Find returns the first, so only one
                        // key is sent.
                        chCTeMultimodal = lLDocAnterior.Find(x => x.sequencia == 1).chaveacesso
                    }
                };
            }
            return null;
        }

        /// <summary>
        /// Follows the recipient's pattern for the receiving party: null without a document number,
        /// CNPJ or CPF chosen by a length of 14.
        /// </summary>
        private TCTeInfCteReceb RetornaInfCteReceb(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            if (!string.IsNullOrEmpty(pCTeEnvio.cnpjcpfcodigorecebedor))
            {
                return new TCTeInfCteReceb()
                {
                    Item = pCTeEnvio.cnpjcpfcodigorecebedor,
                    ItemElementName = pCTeEnvio.cnpjcpfcodigorecebedor.Length == 14 ? ItemChoiceType3.CNPJ : ItemChoiceType3.CPF,
                    IE = pCTeEnvio.inscricaoestadualrecebedor,
                    xNome = pCTeEnvio.razaosocialrecebedor,
                    fone = pCTeEnvio.fonerecebedor,
                    enderReceb = RetornaEnderecoGenerico(pCTeEnvio, TipoPessoaCTe.Recebedor),
                    email = pCTeEnvio.emailrecebedor
                };
            }
            return null;
        }

        /// <summary>
        /// Follows the same pattern for the sender. Here the fantasy name and phone are copied as
        /// they are, without turning empty values into null.
        /// </summary>
        private TCTeInfCteRem RetornaInfCteRem(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            if (!string.IsNullOrEmpty(pCTeEnvio.cnpjcpfcodigoremetente))
            {
                return new TCTeInfCteRem()
                {
                    Item = pCTeEnvio.cnpjcpfcodigoremetente,
                    ItemElementName = pCTeEnvio.cnpjcpfcodigoremetente.Length == 14 ? ItemChoiceType1.CNPJ : ItemChoiceType1.CPF,
                    IE = pCTeEnvio.inscricaoestadualremetente,
                    xNome = pCTeEnvio.razaosocialremetente,
                    xFant = pCTeEnvio.nomefantasiaremetente,
                    fone = pCTeEnvio.foneremetente,
                    enderReme = RetornaEnderecoGenerico(pCTeEnvio, TipoPessoaCTe.Remetente),
                    email = pCTeEnvio.emailremetente
                };
            }
            return null;
        }

        /// <summary>
        /// Returns the supplementary group only when a QR code text exists, and null otherwise.
        /// </summary>
        private TCTeInfCTeSupl RetornaInfCteSupl(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            TCTeInfCTeSupl lCteInfCteSupl = null;
            if (!string.IsNullOrEmpty(pCTeEnvio.qrcodecte))
            {
                lCteInfCteSupl = new TCTeInfCTeSupl();
                lCteInfCteSupl.qrCodCTe = pCTeEnvio.qrcodecte;
            }
            return lCteInfCteSupl;
        }

        /// <summary>
        /// Both totals are read with .Value and must be present; they are formatted with
        /// ToXmlValue(2).
        /// </summary>
        private TCTeInfCteVPrest RetornaInfCteVPrest(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            return new TCTeInfCteVPrest()
            {
                vTPrest = pCTeEnvio.valortotalprestacao.Value.ToXmlValue(2),
                vRec = pCTeEnvio.valorareceber.Value.ToXmlValue(2),
                Comp = RetornaVPrestComp(pCTeEnvio)
            };
        }

        /// <summary>
        /// Builds the component list: JSON taxas entries first, with valor copied as text without
        /// reformatting, then formula values a to d, each only when above zero. This builder always
        /// returns a list, empty when nothing applies. Example: taxas with two entries and only
        /// valorfreteformulab set gives three components.
        /// </summary>
        private List<TCTeInfCteVPrestComp> RetornaVPrestComp(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            List<TCTeInfCteVPrestComp> lCTeVPrestComp = new List<TCTeInfCteVPrestComp>();

            if (!string.IsNullOrEmpty(pCTeEnvio.taxas))
            {
                var jsonSerialiser = new JavaScriptSerializer();
                var lista = jsonSerialiser.Deserialize<List<Generico>>(pCTeEnvio.taxas);

                foreach (var gen in lista)
                {
                    TCTeInfCteVPrestComp temp = new TCTeInfCteVPrestComp();
                    temp.xNome = gen.nome;
                    temp.vComp = gen.valor;
                    lCTeVPrestComp.Add(temp);
                }
            }

            if (pCTeEnvio.valorfreteformulaa > 0)
            {
                lCTeVPrestComp.Add(new TCTeInfCteVPrestComp()
                {
                    xNome = pCTeEnvio.nomevalorfreteformulaa,
                    vComp = pCTeEnvio.valorfreteformulaa.Value.ToXmlValue()
                });
            }

            if (pCTeEnvio.valorfreteformulab > 0)
            {
                lCTeVPrestComp.Add(new TCTeInfCteVPrestComp()
                {
                    xNome = pCTeEnvio.nomevalorfreteformulab,
                    vComp = pCTeEnvio.valorfreteformulab.Value.ToXmlValue()
                });
            }

            if (pCTeEnvio.valorfreteformulac > 0)
            {
                lCTeVPrestComp.Add(new TCTeInfCteVPrestComp()
                {
                    xNome = pCTeEnvio.nomevalorfreteformulac,
                    vComp = pCTeEnvio.valorfreteformulac.Value.ToXmlValue()
                });
            }

            if (pCTeEnvio.valorfreteformulad > 0)
            {
                lCTeVPrestComp.Add(new TCTeInfCteVPrestComp()
                {
                    xNome = pCTeEnvio.nomevalorfreteformulad,
                    vComp = pCTeEnvio.valorfreteformulad.Value.ToXmlValue()
                });
            }
            return lCTeVPrestComp;
        }
    }
}
