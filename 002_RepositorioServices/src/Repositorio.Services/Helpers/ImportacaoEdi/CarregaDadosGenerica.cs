/*
 * Reads a text import file line by line and turns each line into typed column values grouped into
 * break records, following a layout stored in the database: a header, records, fields, breaks,
 * field-to-column mappings and value lookups. CarregaDados opens a transaction, loads that layout
 * into instance lists, opens the file if no reader was supplied, and then calls CarregaDado.
 * CarregaDado advances through the file with GetLine, picks the matching record layout with
 * GetIdentificadoRegistro, opens or closes RegistroEDI break records, and reads each field with
 * LerCampoArquivo, which may also use ConverteTipoSql for value lookups. The methods share
 * linhaCorrente, numeroLinha, the working list registros and the error buffer strErroCarregaDados,
 * so CarregaDados must run before any other method has its layout lists filled. Every RegistroEDI
 * created is also appended to the returned ArquivoEdi, whose content is kept only when the
 * transaction commits.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Helpers.Enums.EdiImportacao;
using Repositorio.Entidades.Helpers.ImportacaoEDI;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util.Excecao;

namespace Repositorio.Services.Helpers.ImportacaoEdi
{
    /// <summary>
    /// Holds one import run's state. The layout lists are filled once per CarregaDados call, and
    /// the line cursor and working records change as the file is read, so an instance runs one
    /// import at a time.
    /// </summary>
    public class CarregaDadosGenerica
    {
        private readonly string              EventoWindowsLog;
        private readonly string              EventoWindowsFonte;
        private readonly LogIncluir          log;
        /// <summary>
        /// Working set of break records that are still open. Records are added when a break opens
        /// and removed when a break of the same ordem closes. Removal only drops them from this
        /// list, because each one is also kept in arquivoEDI.registros.
        /// </summary>
        private readonly List<RegistroEDI>   registros      = new List<RegistroEDI>();
        /// <summary>
        /// Result of the import. It receives every RegistroEDI created, in creation order. Fields
        /// are filled into the same objects later, so values resolved after a record is added still
        /// show up here.
        /// </summary>
        private readonly ArquivoEdi          arquivoEDI     = new ArquivoEdi();
        /// <summary>
        /// Supplied by the second constructor or opened in CarregaDados. It is closed in
        /// CarregaDados' finally block either way, so a caller's reader cannot be reused after the
        /// call.
        /// </summary>
        private StreamReader                 arquivo;
        private readonly string              nomeArquivo;
        /// <summary>
        /// Current line of the file. Null or whitespace means it has been consumed, so
        /// GetLine(true) reads the next one. Code that finishes with a line must set it to null to
        /// move on.
        /// </summary>
        private String                       linhaCorrente;
        /// <summary>
        /// Counts ReadLine calls, so it is 1 right after the first line is read. It also counts the
        /// final call that returns null at end of file. It is used for header skipping and in error
        /// messages.
        /// </summary>
        private int                          numeroLinha;
        private editipo                      edi;
        private List<editipo_registro>       listaRegistro;
        private List<editipo_registro_campo> listaRegistroCampo;
        private List<importacaoedi_campo_tabela> listaRegistroCampoTabela;
        private List<importacaoedi_campo_tabela_valor> listaRegistroCampoTabelaValor;
        private List<importacaoedi_quebra>   listaRegistroQuebra;

        /// <summary>
        /// Keeps only the file path. The reader is opened later in CarregaDados with the encoding
        /// configured in the service parameters.
        /// </summary>
        public CarregaDadosGenerica(LogIncluir plog,string pEventoWindowsLog, string pEventoWindowsFonte, string pNomeArquivo)
        {
            log                = plog;
            EventoWindowsLog   = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            nomeArquivo        = pNomeArquivo;
            arquivoEDI.nomeArquivo = pNomeArquivo;
        }

        /// <summary>
        /// Takes a reader the caller has already opened. CarregaDados then skips the encoding
        /// lookup and reads from this reader.
        /// </summary>
        public CarregaDadosGenerica(LogIncluir plog, string pEventoWindowsLog, string pEventoWindowsFonte, string pNomeArquivo, StreamReader pArquivo)
        {
            log                = plog;
            EventoWindowsLog   = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            nomeArquivo        = pNomeArquivo;
            arquivo            = pArquivo;
            arquivoEDI.nomeArquivo = pNomeArquivo;
        }

        /// <summary>
        /// Stays null until LerCampoArquivo finds a required field that is empty or zero. Those
        /// errors are collected rather than thrown, so every line is still read. CarregaDados then
        /// throws once, with all messages joined, and rolls the transaction back.
        /// </summary>
        private StringBuilder strErroCarregaDados;
        /// <summary>
        /// Runs the whole import inside pTransacao and returns the filled ArquivoEdi only on
        /// success. Any exception rolls back and reaches the caller as a CarregaDadosException.
        /// pCodigo selects the layout and pIdImportacao selects the breaks and column mappings
        /// configured for this import.
        /// </summary>
        public ArquivoEdi CarregaDados(Transacao pTransacao, Int32 pGrupo, Int32 pEmpresa, Int32? pFilial, Int32? pUnidade, Int32 pCodigo, Int64 pIdImportacao)
        {
            pTransacao.Begin();
            try
            {
                //CARREGA CABEÇALHO      
                using (var DBedi = new editipoRepositorio(pTransacao.getContext()))
                {
                    // FirstOrDefault gives null when no layout matches. The next line then throws,
                    // and the catch below turns that into a generic CarregaDadosException.
                    edi = DBedi.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.codigo == pCodigo).FirstOrDefault();
                }

                // The delimiter is stored as the word TAB and swapped for a real tab character
                // here. Split later uses each character of delimitadorvalores as a separator.
                if (edi.delimitadorvalores == "TAB")
                {
                    edi.delimitadorvalores = "\t";
                }

                log.GravarLog(enuTipoLog.Debug, ToString() + ".CarregaDados", "Arquivo que será importado: " + nomeArquivo);

                // The reader is opened only when the constructor did not supply one.
                if (arquivo == null)
                {
                    using (var DBParametros = new gerenciamentoservico_parametroRepositorio(pTransacao.getContext()))
                    {
                        // The parameter value goes through Convert.ToInt32, so a non-numeric value
                        // throws and aborts the import. Values 1 to 4 pick Default, ASCII, UTF-8
                        // or UTF-16 (Encoding.Unicode). Any other value, or a missing parameter,
                        // uses StreamReader's own default of UTF-8 with byte-order-mark detection.
                        var parametros = DBParametros.Get(x => x.codigoservico == 35 && x.nomeparametro == "EncodingArquivoImportacao").FirstOrDefault();
                        
                        if (parametros != null)
                        {
                            switch (Convert.ToInt32(parametros.valorparametro))
                            {
                                case 1://Default
                                    arquivo = new StreamReader(nomeArquivo, Encoding.Default);
                                    break;
                                case 2:
                                    arquivo = new StreamReader(nomeArquivo, Encoding.ASCII);
                                    break;
                                case 3:
                                    arquivo = new StreamReader(nomeArquivo, Encoding.UTF8);
                                    break;
                                case 4:
                                    arquivo = new StreamReader(nomeArquivo, Encoding.Unicode);
                                    break;
                                default:
                                    arquivo = new StreamReader(nomeArquivo);
                                    break;
                            }
                        }
                        else
                        {
                            arquivo = new StreamReader(nomeArquivo);
                        }
                    }
                }

                log.GravarLog(enuTipoLog.Debug, ToString() + ".CarregaDados", "Buscando dados dos registros, campos e quebras.");

                using (var DBregistro = new editipo_registroRepositorio(pTransacao.getContext()))
                {
                    // Records are ordered by sequencia. GetIdentificadoRegistro walks them in this
                    // order, so when two records could match a line, the lower sequencia wins.
                    listaRegistro = DBregistro.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.codigo == pCodigo)
                        .OrderBy(x => x.sequencia)
                        .ToList();
                }

                using (var DBregistroCampo = new editipo_registro_campoRepositorio(pTransacao.getContext()))
                {
                    // All fields of the layout are loaded at once. Later code filters them by
                    // grupo, empresa, codigo and record sequencia for each line.
                    listaRegistroCampo = DBregistroCampo.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.codigo == pCodigo)
                       .OrderBy(x => x.sequencia)
                        .ToList();
                }

                using (var DBregistroQ = new importacaoedi_quebraRepositorio(pTransacao.getContext()))
                {
                    // Breaks belong to this import id and are ordered by ordem. That order decides
                    // which break record opens first for a line, and therefore how the fk chain
                    // nests.
                    listaRegistroQuebra = DBregistroQ.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.editipo == pCodigo && x.idimportacaoedi == pIdImportacao)
                       .OrderBy(x => x.ordem)
                       .ToList();
                }

                using (var DBregistroCT = new importacaoedi_campo_tabelaRepositorio(pTransacao.getContext()))
                {
                    // Mappings tie a field number of a record to a table column and a break ordem.
                    // Rows with a null sequenciacampo hold bracketed placeholder values instead of
                    // file fields.
                    listaRegistroCampoTabela = DBregistroCT.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.editipo == pCodigo && x.idimportacaoedi == pIdImportacao)
                       .OrderBy(x => x.id)
                       .ToList();
                }

                using (var DBregistroCTV = new importacaoedi_campo_tabela_valorRepositorio(pTransacao.getContext()))
                {
                    // Only lookup values whose parent mapping was just loaded are fetched, by
                    // matching their idimportacaoedicampotabela against the loaded mapping ids.
                    var idimportacaoedicampotabela = listaRegistroCampoTabela.Select(x => x.id).ToList();
                    listaRegistroCampoTabelaValor = DBregistroCTV.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && idimportacaoedicampotabela.Contains(x.idimportacaoedicampotabela)).ToList();
                }

                
                // With no column mappings, no field could be stored. The import fails here, before
                // any line is read.
                if(listaRegistroCampoTabela.Count <= 0)
                {
                    throw new CarregaDadosException("Erro ao carregar os dados na importação genérica. Estrutura não configurada.");
                }
                 
                //INICIA A CARGA DE DADOS
                CarregaDado(pTransacao, edi.estruturadados, edi.delimitadorvalores, edi.removercabecalho,edi.incluiridentificadorregistro);
                    
                // Set only by LerCampoArquivo's required-field checks. All such problems from the
                // whole file are reported together, and nothing is committed.
                if (strErroCarregaDados != null)
                {
                    throw new CarregaDadosException("Erro ao carregar os dados na importação genérica." + strErroCarregaDados.ToString());
                }

                pTransacao.Commit();

            }
            catch (Exception e)
            {
                // Rollback runs for every failure, including the required-field errors thrown just
                // above. A CarregaDadosException is rethrown as it is, and any other exception is
                // wrapped with a generic message.
                pTransacao.Rollback();
                if (e is CarregaDadosException)
                   throw e;
                else
                   throw new CarregaDadosException("Erro ao carregar os dados na importação genérica.", e);
            }
            finally
            {
                // Runs on success and on failure alike, closing both a reader opened here and one
                // passed to the constructor.
                arquivo?.Close();
            }

           // Reached only after Commit. The same ArquivoEdi instance fills up across the run, so a
           // second call on this object adds to its registros.
           return arquivoEDI;
        }
          
        /// <summary>
        /// With newline true, a new line is read only when the current one is null or whitespace.
        /// Otherwise the same line comes back, so callers must clear linhaCorrente to advance. With
        /// newline false, it just returns the current line. Read lines have NUL characters and
        /// double quotes removed, so quoted delimited values lose their quotes, for example
        /// "abc";"1" becomes abc;1.
        /// </summary>
        private string GetLine(bool newline)
        {
            if (newline && string.IsNullOrWhiteSpace(linhaCorrente))
            {
                linhaCorrente = arquivo.ReadLine();
                if (!string.IsNullOrWhiteSpace(linhaCorrente)) { 
                    linhaCorrente = linhaCorrente.Replace("\0", string.Empty)
                                                 .Replace("\"", string.Empty);
                }
                numeroLinha++;
            }
            return linhaCorrente;
        }
              
        /// <summary>
        /// Returns the codigoregistro of the first layout record whose identifier field matches the
        /// current line. It returns null when there is no line, and the whole line when nothing
        /// matches, which normally equals no code. Any failure, such as a record without an
        /// identifier field, is rethrown as a CarregaDadosException carrying only the original
        /// message.
        /// </summary>
        private string GetIdentificadoRegistro()
        {
            if(GetLine(false) != null)
            {
                try
                {

                    string resultado = null;
                    foreach (var registro in listaRegistro.OrderBy(x => x.sequencia))
                    {
                        var registroC = listaRegistroCampo.Where(x => x.grupo == registro.grupo && x.empresa == registro.empresa && x.codigo == registro.codigo && x.sequencia == registro.sequencia  && x.identificadorregistro == 1).FirstOrDefault();

                        // In delimited files, the identifier is the column numbered numerocampo,
                        // counting from 1. With only one record in the layout, that record is
                        // returned without looking at the line.
                        if (edi.estruturadados == (int)EstruturaArquivoEDI.Delimitadores)
                        {
                            //Se só tem um registro, então não identifica o registro
                            if (listaRegistro.Count == 1)
                                return registro.codigoregistro;
                            else if (registro.codigoregistro == GetLine(false).Split(edi.delimitadorvalores.ToCharArray(), StringSplitOptions.None).ToList().ElementAt(registroC.numerocampo - 1))
                                return registro.codigoregistro;
                        }
                        else
                        {
                            // Fixed-width positions are 1-based and inclusive. For example,
                            // posicaoinicial 1 and posicaofinal 3 give a length of 3 taken from
                            // index 0. When the line is shorter, the length is cut to what
                            // remains, so a 2-character line yields length 2.
                            var tamanho = (registroC.posicaofinal.Value - (registroC.posicaoinicial.Value - 1));

                            if ((registroC.posicaoinicial.Value - 1) + tamanho > GetLine(false).Length)
                                tamanho = GetLine(false).Length - (registroC.posicaoinicial.Value - 1);

                            // Length goes negative only when the start position is past the end of
                            // the line. For example, start 5 on a 2-character line gives -2, and
                            // that is reported as wrong positions.
                            if (tamanho < 0)
                            {
                                throw new CarregaDadosException(new StringBuilder().AppendFormat(
                                    "[Linha {0}] Conteúdo inválido. Codigo do Registro: {1}, Nome do Campo: {2}, Numero de posições do arquivo estão incorretas",
                                    numeroLinha,
                                    registroC.sequencia,
                                    registroC.descricao).ToString());
                            }
                            resultado = GetLine(false).Substring(registroC.posicaoinicial.Value - 1, tamanho);

                            if (registro.codigoregistro == resultado)
                                return registro.codigoregistro;
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new CarregaDadosException(e.Message.ToString());
                }
            }
            return linhaCorrente;
        }


        /// <summary>
        /// Reads every remaining line, matches it to a layout record, opens or closes that record's
        /// break records, and adds each mapped field value to the open record of its break ordem.
        /// Results go only into registros, arquivoEDI and strErroCarregaDados, and the return value
        /// is always null. pkRegistro and fkRegistro carry keys from one created break record to
        /// the next. ignoradoQuebra makes the placeholder pass run once per matched record.
        /// </summary>
        private string CarregaDado(Transacao pTransacao, int? estruturaCampo, string delimitador, int? removercabecalho, int incluiridentificadorregistro)
        {
            log.GravarLog(enuTipoLog.Debug, ToString() + ".CarregaDado", "Iniciando carga de dados da importação genérica.");
            string fkRegistro = "";
            string pkRegistro = "";
            bool ignoradoQuebra = false;
            bool visivel = true;
            try
            {
                #region Carregar Dados Do Arquivo

                while (GetLine(true) != null)
                {
                    // VALIDA O CABECALHO
                    if (numeroLinha == 1 && removercabecalho == 1)
                    {
                        //remover cabecalho
                        linhaCorrente = null;
                        continue;
                    }
                    
                    // VALIDA OS REGISTROS NA LINHA
                    if (string.IsNullOrWhiteSpace(linhaCorrente) || listaRegistro.Where(x=> 
                        x.codigoregistro == GetIdentificadoRegistro()).Select(x => x).Count() == 0)
                    {
                        linhaCorrente = null;
                    }

                    // Where is lazy, so GetIdentificadoRegistro runs again for each candidate.
                    // Once a record's body clears linhaCorrente at the end, later candidates see
                    // no line and stop matching. Only a record skipped by the continue below
                    // leaves the line in place for the next record with the same code.
                    foreach (var registro in listaRegistro.Where(x => x.codigoregistro == GetIdentificadoRegistro()))
                    {

                        var registroCampo = listaRegistroCampo.Where(x => x.grupo == registro.grupo && x.empresa == registro.empresa &&
                                                                          x.codigo == registro.codigo && x.sequencia == registro.sequencia);


                        // Delimited files only, since fixed-width layouts normally have no
                        // delimiter. The column count applies when several layout records share
                        // one code. A layout that needs more fields than the line has is logged
                        // and skipped, and the next layout with that code is tried. For example,
                        // a;b;c has 3 columns, or 4 when the identifier is counted through
                        // incluiridentificadorregistro 1, so a 5-field layout is skipped.
                        if (delimitador != null)
                        {
                            int qtdeCamposnaLinha = linhaCorrente.Split(delimitador.ToCharArray(), StringSplitOptions.None).Count();
                            if (listaRegistro.Where(x => x.codigoregistro == registro.codigoregistro).Count() > 1)
                            {
                                if (incluiridentificadorregistro == 1)
                                {
                                    qtdeCamposnaLinha = qtdeCamposnaLinha + 1;
                                }

                                if (registroCampo.Count() > qtdeCamposnaLinha)
                                {
                                    log.GravarLog(enuTipoLog.Error, ToString() + ".CarregaDado",
                                       new StringBuilder().AppendFormat(
                                           "[Linha {0}] Conteúdo inválido. Codigo do Registro: {1}, Quantidade de campos do layout é maior que a quantidade de campo do arquivo",
                                            numeroLinha,
                                            registro.sequencia).ToString());

                                    continue;
                                }
                            }
                        }

                        // Each break configured for this record opens a new RegistroEDI, in ordem
                        // order. Records for the table arquivoedi_cadastro are created with
                        // visivel false.
                        foreach (var registroQuebra in listaRegistroQuebra.Where(x => x.editipo_registro == registro.sequencia).OrderBy(x => x.ordem).ThenBy(x => x.editipo_registro))
                        {
                            visivel = registroQuebra.tabelanome != "arquivoedi_cadastro";

                            // A break of this ordem is already open, so it is closed before a
                            // sibling opens. Pending [?tab] fields of the affected records are
                            // filled first. Then those records are removed, and the new record
                            // takes the next pk after the closed one, with the same fk.
                            if (registros.Where(x => x.ordem == registroQuebra.ordem).Count() > 0)
                            {
                                var regVErificaQuebra = registros.Where(x => x.ordem == registroQuebra.ordem).LastOrDefault();
                                // Candidates are the records whose fk is at least as long as the
                                // closing record's pk, plus records with neither key. Keys grow
                                // longer as they nest, so this set covers the closing record's
                                // descendants.
                                var regsq = registros.Where(x => (x.fkRegistro ?? "").Length >= (regVErificaQuebra.pkRegistro ?? "").Length ||
                                                                 ((x.pkRegistro ?? "") == "" && (x.fkRegistro ?? "") == "")).ToList();

                                foreach (var item in regsq)
                                {
                                    // A field with colunaOrigem but no value came from a [?tab
                                    // table.column] placeholder. It takes its type, value and
                                    // ordem from the field of that name in the first open record
                                    // with the same ordem.
                                    foreach (var inserir in item.campos.Where(x => x.colunaOrigem != "" && x.colunaOrigem != null && x.valor == null))
                                    {
                                        var proxCampo = inserir;
                                        var registroCplista = registros.Where(x => x.ordem == proxCampo.ordem).FirstOrDefault();
                                        if (registroCplista != null)
                                        {
                                            var campo = registroCplista.campos.Where(x => x.campo == proxCampo.colunaOrigem).FirstOrDefault();
                                            if (campo != null)
                                            {
                                                proxCampo.tipo  = campo.tipo;
                                                proxCampo.valor = campo.valor;
                                                proxCampo.ordem = campo.ordem;
                                            }
                                        }
                                    }
                                }

                                // Key-less records and records whose fk starts with the closing pk
                                // leave the working set. For example, closing pk 1 removes records
                                // with fk 1 or 12, while arquivoEDI still holds them.
                                foreach (var item in regsq)
                                {
                                    if (string.IsNullOrEmpty(item.pkRegistro) && string.IsNullOrEmpty(item.fkRegistro))
                                    {
                                        registros.Remove(item);
                                    }
                                    else if (item.fkRegistro.Substring(0, regVErificaQuebra.pkRegistro.Length) == regVErificaQuebra.pkRegistro)
                                    {
                                        registros.Remove(item);
                                    }
                                }

                                registros.Remove(regVErificaQuebra);


                                pkRegistro = regVErificaQuebra.nextPK();
                                fkRegistro = regVErificaQuebra.fkRegistro;
                            }

                            // pkRegistro is either empty or the sibling key computed just above.
                            // After creation, the new record's pk becomes the fk for the next
                            // break, so later breaks of the same line nest under this one.
                            var registroq = new RegistroEDI(pkRegistro, fkRegistro, registroQuebra.tabelanome, registroQuebra.ordem, visivel);
                            fkRegistro = registroq.pkRegistro ?? fkRegistro;
                            pkRegistro = "";
                            registros.Add(registroq);

                            arquivoEDI.registros.Add(registroq);
                        }
                        // All fields here share one sequencia, so the ThenBy on
                        // identificadorregistro puts the identifier field after the other fields.
                        foreach (var reg in registroCampo.Where(x => x.sequencia == registro.sequencia).OrderBy(x => x.sequencia).ThenBy(x => x.identificadorregistro))
                        {
                            // One file field can feed several columns. Each mapping with the
                            // record's sequence and this field number produces its own CampoEDI.
                            var registrosCampoTabela = listaRegistroCampoTabela.Where(x => x.editipo_registro == reg.sequencia && x.sequenciacampo == reg.numerocampo);
                            
                            foreach (var registroCampoSQ in registrosCampoTabela.OrderBy(x => x.editipo_registro))
                            {
                                // Target record is the first open record with the mapping's break
                                // ordem. When none is open, the value read below is not stored.
                                var reg1 = registros.Where(x => x.ordem == registroCampoSQ.ordemquebra).FirstOrDefault();

                                // Passes the layout field count and the identifier field number,
                                // which is 0 when the record has none. LerCampoArquivo uses them
                                // for the column-count check and the column offset.
                                var campo = LerCampoArquivo(pTransacao, reg, registroCampoSQ.camponome,
                                                    estruturaCampo.Value,
                                                    delimitador,
                                                    numeroLinha,
                                                    GetLine(false),
                                                    registroCampo.Count(),
                                                    (registroCampo.Where(x => x.identificadorregistro == 1).Select(x => x.numerocampo)).ToList().FirstOrDefault(),registroCampoSQ.removercaracteres,incluiridentificadorregistro);

                                // The field keeps its break ordem so [?tab] lookups can later find
                                // it by ordem.
                                campo.ordem = registroCampoSQ.ordemquebra.Value;


                                // Value lookup: the file value, compared case-insensitively, is
                                // replaced by valorgravar converted to the field's type. If
                                // several lookup rows match, the last one wins. Rows with an empty
                                // valorgravar leave the file value as it is.
                                foreach (var reg2 in listaRegistroCampoTabelaValor.Where(x => x.idimportacaoedicampotabela == registroCampoSQ.id && x.valorarquivo.ToLower() == campo.valor?.ToString().ToLower()))
                                {
                                    if (reg2.valorgravar != null && reg2.valorgravar != "")
                                    {
                                        // Any conversion failure, including a database date
                                        // conversion error from ConverteTipoSql, is reported as a
                                        // lookup error carrying the full exception text.
                                        try
                                        { 
                                            var converteu = ConverteTipoSql (pTransacao, reg2, reg);
                                            campo.valor = ConverteTipoSql (pTransacao, reg2, reg);
                                        }
                                        catch (Exception e)
                                        {
                                            throw new CarregaDadosException("Erro ao efetuar depara de valor do arquivo para valor da tabela: " + e);
                                        }
                                    }
                                }

                                //QUEBRA ESPECIFICA
                                if (reg1 != null)
                                {
                                    // Specific break: when the target record already has a value
                                    // for this column, the new value starts a new record of the
                                    // same table and ordem instead of overwriting. For example, a
                                    // second item line creates a second record with this column
                                    // set to the new value.
                                    if (registroCampoSQ.utilizarquebraespecifica == 1)
                                    {
                                        if (((reg1.campos.Where(x => x.campo == registroCampoSQ.camponome).ToList()).Select(x => x.valor)).FirstOrDefault() == null)
                                        {
                                            reg1.addCampo(campo, (TipoOperacao)registroCampoSQ.tipooperacao);
                                        }
                                        else
                                        {
                                            // Closes the last open record of this ordem the same
                                            // way the regular break does, but the candidate
                                            // records are chosen only by fk length. The new record
                                            // takes the next pk after the closed one.
                                            if (registros.Where(x => x.ordem == registroCampoSQ.ordemquebra).Count() > 0)
                                            {
                                                var regVErificaQuebra = registros.Where(x => x.ordem == registroCampoSQ.ordemquebra).LastOrDefault();
                                                var regsq = registros.Where(x => x.fkRegistro.Length >= regVErificaQuebra.pkRegistro.Length).ToList();

                                                foreach (var item in regsq)
                                                {
                                                    foreach (var inserir in item.campos.Where(x => x.colunaOrigem != "" && x.colunaOrigem != null && x.valor == null))
                                                    {
                                                        var proxCampo = inserir;
                                                        var registroCplista = registros.Where(x => x.ordem == proxCampo.ordem).FirstOrDefault();
                                                        if (registroCplista != null)
                                                        {
                                                            var campoQueb = registroCplista.campos.Where(x => x.campo == proxCampo.colunaOrigem).FirstOrDefault();
                                                            if (campoQueb != null)
                                                            {
                                                                proxCampo.tipo  = campoQueb.tipo;
                                                                proxCampo.valor = campoQueb.valor;
                                                                proxCampo.ordem = campoQueb.ordem;
                                                            }
                                                        }
                                                    }
                                                }

                                                foreach (var item in regsq)
                                                {
                                                    if (item.fkRegistro.Substring(0, regVErificaQuebra.pkRegistro.Length) == regVErificaQuebra.pkRegistro)
                                                    {
                                                        registros.Remove(item);
                                                    }
                                                }
                                                registros.Remove(regVErificaQuebra);

                                                pkRegistro = regVErificaQuebra.nextPK();
                                                fkRegistro = regVErificaQuebra.fkRegistro;
                                            }
                                            var registroq = new RegistroEDI(pkRegistro, fkRegistro, reg1.nomeTabela, reg1.ordem, true);
                                            fkRegistro = registroq.pkRegistro;
                                            pkRegistro = "";
                                            registros.Add(registroq);

                                            arquivoEDI.registros.Add(registroq);

                                            CampoEDI sq = null;

                                            // Copies the placeholders configured for this break
                                            // into the new record. [?var pk] and [?var fk] take
                                            // the record's own keys. [?fix text] stores the text
                                            // in lower case. [?tab t.c] leaves a pending
                                            // reference, and for example [?tab pedido.id] gives
                                            // table pedido and column id, resolved when the break
                                            // closes.
                                            foreach (var registroCT in listaRegistroCampoTabela.Where(x => x.ordemquebra == registroCampoSQ.ordemquebra && x.sequenciacampo == null && x.valor.StartsWith("[") && x.valor.EndsWith("]")).OrderBy(x => x.editipo_registro))
                                            {
                                                
                                                if (registroCT.valor.ToLower() == "[?var pk]") sq = new CampoEDI { campo = registroCT.camponome, tipo = TipoCampo.TEXT, valor = registroq.pkRegistro, ordem = registroCT.ordemquebra.Value };
                                                else if (registroCT.valor.ToLower().StartsWith("[?fix ")) sq = new CampoEDI { campo = registroCT.camponome, tipo = TipoCampo.TEXT, valor = registroCT.valor.ToLower().Replace("[?fix ", "").Replace("]", ""), ordem = registroCT.ordemquebra.Value };
                                                else if (registroCT.valor.ToLower() == "[?var fk]") sq = new CampoEDI { campo = registroCT.camponome, tipo = TipoCampo.TEXT, valor = registroq.fkRegistro, ordem = registroCT.ordemquebra.Value };
                                                else if (registroCT.valor.ToLower().StartsWith("[?tab"))
                                                {
                                                    sq = new CampoEDI();
                                                    sq.tabelaOrigem = registroCT.valor.ToLower().Replace("[?tab", "").Replace("]","").Split('.')[0]; // tabela,campo
                                                    sq.colunaOrigem = registroCT.valor.ToLower().Replace("[?tab", "").Replace("]","").Split('.')[1]; //tabela,campo
                                                    sq.ordem        = registroCT.ordemquebra.Value;
                                                }


                                                if (registroq != null)
                                                    registroq.addCampo(sq, (TipoOperacao)registroCT.tipooperacao);

                                            }

                                            // Carries every other column of the previous record
                                            // into the new one, except pk, fk and the column that
                                            // triggered the break, so the new record repeats the
                                            // shared values.
                                            foreach (var reg666 in reg1.campos.Where(x => x.campo != "pk" && x.campo != "fk" && x.campo != campo.campo))
                                            {
                                                registroq.addCampo(reg666, (TipoOperacao)registroCampoSQ.tipooperacao);
                                            }

                                            registroq.addCampo(campo, (TipoOperacao)registroCampoSQ.tipooperacao);

                                        }
                                    }
                                    else
                                    {
                                        // Without a specific break, every value goes into the open
                                        // record, even when that column already has a value.
                                        reg1.addCampo(campo, (TipoOperacao)registroCampoSQ.tipooperacao);
                                    }
                                }
                            }

                            //QUEBRA E INCLUSÃO DE REGISTROS
                            if (!ignoradoQuebra)
                            {
                                // Runs once per matched record, after its first layout field has
                                // been processed. It adds this record's bracketed placeholders to
                                // the open record of each placeholder's ordem, using that record's
                                // pk and fk.
                                foreach (var registroCampoTabela in listaRegistroCampoTabela.Where(x => x.editipo_registro == registro.sequencia && x.sequenciacampo == null && x.valor.StartsWith("[") && x.valor.EndsWith("]")).OrderBy(x => x.editipo_registro))
                                {
                                    var registroExistente = registros.Where(x => x.ordem == registroCampoTabela.ordemquebra).FirstOrDefault();
                                        if (registroExistente != null)
                                        {
                                            CampoEDI campoQuebra = null;

                                            if (registroCampoTabela.valor.ToLower() == "[?var pk]") campoQuebra = new CampoEDI { campo = registroCampoTabela.camponome, tipo = TipoCampo.TEXT, valor = registroExistente.pkRegistro, ordem = registroCampoTabela.ordemquebra.Value };
                                            else if (registroCampoTabela.valor.ToLower().StartsWith("[?fix ")) campoQuebra = new CampoEDI { campo = registroCampoTabela.camponome, tipo = TipoCampo.TEXT, valor = registroCampoTabela.valor.ToLower().Replace("[?fix ", "").Replace("]", ""), ordem = registroCampoTabela.ordemquebra.Value };
                                            else if (registroCampoTabela.valor.ToLower() == "[?var fk]") campoQuebra = new CampoEDI { campo = registroCampoTabela.camponome, tipo = TipoCampo.TEXT, valor = registroExistente.fkRegistro, ordem = registroCampoTabela.ordemquebra.Value };
                                            else if (registroCampoTabela.valor.ToLower().StartsWith("[?tab"))
                                            {
                                                campoQuebra = new CampoEDI();
                                                campoQuebra.tabelaOrigem = registroCampoTabela.valor.ToLower().Replace("[?tab", "").Replace("]","").Split('.')[0]; // tabela,campo
                                                campoQuebra.colunaOrigem = registroCampoTabela.valor.ToLower().Replace("[?tab", "").Replace("]","").Split('.')[1]; //tabela,campo
                                                campoQuebra.ordem        = registroCampoTabela.ordemquebra.Value;
                                            }
                                            if (registroExistente != null)
                                            {
                                                registroExistente.addCampo(campoQuebra, (TipoOperacao)registroCampoTabela.tipooperacao);
                                            }
                                        }
                                }
                                ignoradoQuebra = true;
                            }
                        }

                            // The line is consumed once a record has processed it. Clearing the
                            // flag lets the next line run its placeholder pass.
                            linhaCorrente = null;
                            ignoradoQuebra = false;
                        
                    }
                    // Clears lines that matched no record, so GetLine(true) reads the next one.
                    linhaCorrente = null;
                }
                #endregion
            }
            catch (Exception e)
            {
                // Failures from GetIdentificadoRegistro and LerCampoArquivo reach CarregaDados
                // wrapped once more, with their own message kept in the inner exception.
                throw new CarregaDadosException("Erro ao carregar os dados",e);
            }
            log.GravarLog(enuTipoLog.Debug, ToString() + ".CarregaDado", "Fim da carga de dados", null);

            return null;
        }

        /// <summary>
        /// Extracts one field's text from the line and converts it by tipocamposql into a CampoEDI:
        /// 3 gives text, 1 gives Int32, the date types give DateTime, and DOUBLE gives decimal. Any
        /// other type leaves valor null. Bad content throws CarregaDadosException with line, record
        /// and field. A required field that is empty, or zero for decimals, only appends to
        /// strErroCarregaDados.
        /// </summary>
        CampoEDI LerCampoArquivo(Transacao pTransacao,editipo_registro_campo registroCampo, string nomeCampoTabela, int estruturaCampo,
            string delimitador, int numeroLinha, string linha, int quantidadecamposlayout, Int32 numerocampoidentificador, string removercaracteres, int incluiridentificadorregistro)
        {

            string conteudoCampo = "";
            var campo = new CampoEDI {campo = nomeCampoTabela, tipo = (TipoCampo) registroCampo.tipocamposql};

            if (estruturaCampo == (int) EstruturaArquivoEDI.Delimitadores)
            {
                // The column check uses the same +1 adjustment as CarregaDado. For example, a
                // 4-field layout with incluiridentificadorregistro 1 accepts a line of 3 columns.
                var qtdeCamposnaLinha = linha.Split(delimitador.ToCharArray(), StringSplitOptions.None).Count();
                if (incluiridentificadorregistro == 1)
                {
                    qtdeCamposnaLinha = qtdeCamposnaLinha + 1;
                }

                if (qtdeCamposnaLinha < quantidadecamposlayout)
                {
                  throw new CarregaDadosException(new StringBuilder().AppendFormat(
                      "[Linha {0}] Conteúdo inválido. Codigo do Registro: {1}, Quantidade de campos do layout é maior que a quantidade de campo do arquivo",
                      numeroLinha,
                      registroCampo.sequencia).ToString());
                }

                // Fields numbered before the identifier field, or every field when
                // incluiridentificadorregistro is 2, use column numerocampo. Otherwise the column
                // is numerocampo minus 1. For example, with identifier field 1 and flag 1, field 3
                // reads the second column, index 1.
                if (registroCampo.numerocampo < numerocampoidentificador || incluiridentificadorregistro == 2)
                {
                    conteudoCampo = linha.Split(delimitador.ToCharArray(), StringSplitOptions.None).
                    ToList().ElementAt(registroCampo.numerocampo - 1);
                }
                else
                {
                    conteudoCampo = linha.Split(delimitador.ToCharArray(), StringSplitOptions.None).
                    ToList().ElementAt(registroCampo.numerocampo - 2);
                }
            }
            else
            {
                // Same 1-based inclusive positions as GetIdentificadoRegistro. Start 10 and end 14
                // give 5 characters from index 9, and a 12-character line cuts this to 3.
                var tamanho = (registroCampo.posicaofinal.Value - (registroCampo.posicaoinicial.Value - 1));

                if (registroCampo.posicaoinicial.Value - 1 + tamanho > linha.Length)
                    tamanho = linha.Length - (registroCampo.posicaoinicial.Value - 1);

                if (tamanho < 0)
                {
                    throw new CarregaDadosException(new StringBuilder().AppendFormat(
                        "[Linha {0}] Conteúdo inválido. Codigo do Registro: {1}, Nome do Campo: {2}, Numero de posições do arquivo estão incorretas",
                        numeroLinha,
                        registroCampo.sequencia,
                        registroCampo.descricao).ToString());
                }

                try
                {
                      conteudoCampo = linha.Substring(registroCampo.posicaoinicial.Value - 1, tamanho);                   
                }
                catch (Exception e)
                {
                   throw new CarregaDadosException("Erro ao carregar os dados", e);
                }
               
            }

            // Tabs are removed and the value trimmed before any check, so a value of only spaces
            // counts as empty for the required-field and empty-value rules.
            conteudoCampo = conteudoCampo.Replace("\t", "").Trim();
            // TRATA CARACTERES INVALIDOS SE TIVER 
            if (!String.IsNullOrWhiteSpace(removercaracteres)) {
                conteudoCampo = 
                        Regex.Replace(conteudoCampo,@"["+ removercaracteres+"]+","");
            }

            // Alphanumeric: an empty value leaves valor null instead of an empty string.
            if (registroCampo.tipocamposql == 3) //Alfanumérico
            {
                try
                {
                    if (conteudoCampo.Length > 0)
                        campo.valor = conteudoCampo;
                }
                catch (Exception e)
                {
                    var msg = new StringBuilder();
                    msg.AppendFormat("[Linha {0}] Conteúdo inválido para campo do tipo {1}. Codigo do Registro: {2}, Nome do Campo: {3}, Valor: {4}",
                                     numeroLinha,
                                     "3 - Alfanumérico",
                                     registroCampo.sequencia,
                                     registroCampo.descricao,
                                     conteudoCampo);

                    throw new CarregaDadosException("Erro ao carregar os dados: " + msg.ToString(), e);
                }
            }
            else if (registroCampo.tipocamposql == 1) //Inteiro (Int32)
            {
                
                try
                {
                        // IsNumeric accepts forms that Convert.ToInt32 rejects, such as 1.5, 1e3
                        // or numbers above Int32.MaxValue. Those throw and are reported as invalid
                        // integers. Empty or non-numeric text gives null.
                        if (conteudoCampo.Length > 0 && IsNumeric(conteudoCampo))
                            campo.valor = Convert.ToInt32(conteudoCampo);
                        else
                            campo.valor = null;
                }
                catch (Exception e)
                {
                    var msg = new StringBuilder();
                    msg.AppendFormat("[Linha {0}] Conteúdo inválido para campo do tipo {1}. Codigo do Registro: {2}, Nome do Campo: {3}, Valor: {4}",
                                     numeroLinha,
                                     "1 - Inteiro",
                                     registroCampo.sequencia,
                                     registroCampo.descricao,
                                     conteudoCampo);

                    throw new CarregaDadosException("Erro ao carregar os dados: " + msg.ToString(), e);
                }
            }
            else if (registroCampo.tipocamposql == (int)TipoCampo.DATETIME ||
                     registroCampo.tipocamposql == (int)TipoCampo.TIME ||
                     registroCampo.tipocamposql == (int)TipoCampo.DATE)
            {
                // Parsing is tried only when the value is numeric after removing / : space and -,
                // or when the mask contains MON. Empty values fall to the else branch and become
                // null.
                if ((conteudoCampo.Length > 0 && IsNumeric(conteudoCampo.Replace("/", "").Replace(":", "").Replace(" ", "").Replace("-", ""))) || (registroCampo.mascara.Contains("MON")))
                {
                    try
                    {
                        // Turns the stored mask into a .NET format. After lower-casing, mm becomes
                        // month MM, mi becomes minutes mm, h becomes the 24-hour H and 24 is
                        // dropped. For example, DD/MM/YYYY HH24:MI:SS becomes dd/MM/yyyy HH:mm:ss.
                        var masc = registroCampo.mascara.ToLower().Replace("D", "d").Replace("mm", "MM").Replace("mi", "mm").Replace("Y", "y").Replace("h", "H").Replace("S", "s").Replace("24", "");
                        DateTime date = Convert.ToDateTime(DateTime.ParseExact(conteudoCampo, masc, System.Globalization.CultureInfo.InvariantCulture));
                        campo.valor = date;
                    }
                    catch (Exception)
                    {
                        try
                        {
                            // Fallback when ParseExact fails: the database function receives the
                            // original mask and type. Its failure is reported with the message for
                            // the field's type.
                            using (var DBFuncao = new fnc_converte_dataFuncao(pTransacao.getContext()))
                            {
                                campo.valor = Convert.ToDateTime(DBFuncao.Executar(conteudoCampo, registroCampo.mascara, registroCampo.tipocamposql));
                            }
                        }
                        catch (Exception e)
                        {
                            var msg = new StringBuilder();

                             if (registroCampo.tipocamposql == (int) TipoCampo.DATE)
                             {
                                msg.AppendFormat(
                                     "[Linha {0}] Conteúdo inválido para campo do tipo {1}. Codigo do Registro: {2}, Nome do Campo: {3}, Valor: {4}",
                                     numeroLinha,
                                     "4 - Data",
                                     registroCampo.sequencia,
                                     registroCampo.descricao,
                                     conteudoCampo);
                              }
                              if (registroCampo.tipocamposql == (int)TipoCampo.TIME)
                              {
                                  msg.AppendFormat(
                                      "[Linha {0}] Conteúdo inválido para campo do tipo {1}. Codigo do Registro: {2}, Nome do Campo: {3}, Valor: {4}",
                                      numeroLinha,
                                      "5 - Hora",
                                      registroCampo.sequencia,
                                      registroCampo.descricao,
                                      conteudoCampo);
                              }
                              if (registroCampo.tipocamposql == (int)TipoCampo.DATETIME)
                              {
                                  msg.AppendFormat(
                                      "[Linha {0}] Conteúdo inválido para campo do tipo {1}. Codigo do Registro: {2}, Nome do Campo: {3}, Valor: {4}",
                                      numeroLinha,
                                      "6 - Data / Hora",
                                      registroCampo.sequencia,
                                      registroCampo.descricao,
                                      conteudoCampo);
                              }


                            throw new CarregaDadosException("Erro ao carregar os dados: " + msg.ToString(), e);
                        }
                    }
                }
                else
                {
                    // Non-empty text that is not date-like throws immediately, without trying the
                    // database function.
                    if (conteudoCampo == "" || conteudoCampo == null)
                        campo.valor = null;
                    else
                    {

                        var msg = new StringBuilder();

                        if (registroCampo.tipocamposql == (int) TipoCampo.DATE)
                        {
                            msg.AppendFormat(
                                "[Linha {0}] Conteúdo inválido para campo do tipo {1}. Codigo do Registro: {2}, Nome do Campo: {3}, Valor: {4}",
                                numeroLinha,
                                "4 - Data",
                                registroCampo.sequencia,
                                registroCampo.descricao,
                                conteudoCampo);
                        }
                        if (registroCampo.tipocamposql == (int)TipoCampo.TIME)
                        {
                            msg.AppendFormat(
                                "[Linha {0}] Conteúdo inválido para campo do tipo {1}. Codigo do Registro: {2}, Nome do Campo: {3}, Valor: {4}",
                                numeroLinha,
                                "5 - Hora",
                                registroCampo.sequencia,
                                registroCampo.descricao,
                                conteudoCampo);
                        }
                        if (registroCampo.tipocamposql == (int)TipoCampo.DATETIME)
                        {
                            msg.AppendFormat(
                                "[Linha {0}] Conteúdo inválido para campo do tipo {1}. Codigo do Registro: {2}, Nome do Campo: {3}, Valor: {4}",
                                numeroLinha,
                                "6 - Data / Hora",
                                registroCampo.sequencia,
                                registroCampo.descricao,
                                conteudoCampo);
                        }

                        throw new CarregaDadosException("Erro ao carregar os dados: " + msg.ToString());
                    }
                }
            }
            else if (registroCampo.tipocamposql == (int) TipoCampo.DOUBLE && conteudoCampo.Length > 0)//Decimal double
            {
                  // With formatardecimal 1, the value carries its own separator. A comma becomes a
                  // dot, then the value is parsed invariantly and rounded to precisaodecimal. For
                  // example, 1234,567 at precision 2 gives 1234.57, while 1.234,56 becomes
                  // 1.234.56 and fails.
                  if (registroCampo.formatardecimal == 1)
                  {
                      try
                      {

                          conteudoCampo = conteudoCampo.Replace(",", ".");
                          CampoEDI c = campo;
                          c.valor = Math.Round(decimal.Parse(conteudoCampo, CultureInfo.InvariantCulture), registroCampo.precisaodecimal.Value);
                                    
                      }
                      catch (Exception e)
                      {
                          var msg = new StringBuilder();
                          msg.AppendFormat(
                              "[Linha {0}] Conteúdo inválido para campo do tipo {1}. Codigo do Registro: {2}, Nome do Campo: {3}, Valor: {4}",
                              numeroLinha,
                              "2 - Decimal",
                              registroCampo.sequencia,
                              registroCampo.descricao,
                              conteudoCampo);

                          throw new CarregaDadosException("Erro ao carregar os dados: " + msg.ToString(), e);
                      }
                  }
                  else
                  {
                      // Otherwise the decimals are implied. Separators are removed and the integer
                      // is divided by 10 to the power precisaodecimal. For example, 12345 at
                      // precision 2 gives 123.45, and 1.234,56 gives 1234.56. Precision 0 divides
                      // by 1.
                      if (conteudoCampo.Contains(".") || conteudoCampo.Contains(","))
                          conteudoCampo = conteudoCampo.Replace(".", "").Replace(",", "");
                      if (!IsNumeric(conteudoCampo))
                      {
                          var msg = new StringBuilder();
                          msg.AppendFormat(
                              "[Linha {0}] Conteúdo inválido para campo do tipo {1}. Codigo do Registro: {2}, Nome do Campo: {3}, Valor: {4}",
                              numeroLinha,
                              "2 - Decimal",
                              registroCampo.sequencia,
                              registroCampo.descricao,
                              conteudoCampo);

                          throw new CarregaDadosException("Erro ao carregar os dados: " + msg.ToString());
                      }

                      try
                      {
                          var zero = string.Join("", Enumerable.Repeat("0", registroCampo.precisaodecimal.Value));
                          var div = "1" + zero;
                          campo.valor = Convert.ToDecimal(conteudoCampo) / Convert.ToDecimal(div);
                      }
                      catch (Exception e)
                      {
                          var msg = new StringBuilder();
                          msg.AppendFormat(
                              "[Linha {0}] Conteúdo inválido para campo do tipo {1}. Codigo do Registro: {2}, Nome do Campo: {3}, Valor: {4}",
                              numeroLinha,
                              "2 - Decimal",
                              registroCampo.sequencia,
                              registroCampo.descricao,
                              conteudoCampo);

                          throw new CarregaDadosException("Erro ao carregar os dados: " + msg.ToString(), e);
                      }
                  }

                // A required decimal that parsed as zero is recorded as an error but still
                // returned, so the rest of the file is checked.
                if (campo.valor is decimal)
                {
                    if (registroCampo.obrigatorio == 1)
                    {
                        if ((decimal) campo.valor == 0)
                        {
                            if (strErroCarregaDados == null)
                                strErroCarregaDados = new StringBuilder();

                            strErroCarregaDados.AppendFormat(
                                "[Linha {0}] Conteúdo do campo é obrigatório e foi informado incorretamente no arquivo, verificar o arquivo {1}. Codigo do Registro: {2}, Nome do Campo: {3}, Valor: {4}",
                                numeroLinha,
                                nomeArquivo,
                                registroCampo.sequencia,
                                registroCampo.descricao,
                                conteudoCampo);
                        }
                    }
                }
            }


            // Applies to every type. Empty text after trimming and character removal is recorded,
            // and the field is still returned with a null value.
            if (registroCampo.obrigatorio == 1)
            {
                if (conteudoCampo == "" || conteudoCampo == null)
                {
                    if (strErroCarregaDados == null)
                        strErroCarregaDados = new StringBuilder();

                    strErroCarregaDados.AppendFormat(
                        "[Linha {0}] Conteúdo do campo é obrigatório e foi informado incorretamente no arquivo, verificar o arquivo {1}. Codigo do Registro: {2}, Nome do Campo: {3}, Valor: {4}",
                        numeroLinha,
                        nomeArquivo,
                        registroCampo.sequencia,
                        registroCampo.descricao,
                        conteudoCampo);
                }
            }

            return campo;
        }

        /// <summary>
        /// NumberStyles.Any with invariant rules accepts signs, thousands separators, exponents,
        /// parentheses and surrounding spaces. For example, 1,000 and (5) are both numeric here.
        /// </summary>
        static bool IsNumeric(object expression)
        {
            double retNum;
            bool isNum = Double.TryParse(Convert.ToString(expression), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out retNum);
            return isNum;
        }

        /// <summary>
        /// Converts a lookup row's valorgravar to the field's type using the same rules as
        /// LerCampoArquivo. It returns null for an empty or non-numeric integer, for empty text and
        /// for any other type. Conversion errors propagate to the caller in CarregaDado.
        /// </summary>
        object ConverteTipoSql(Transacao pTransacao, importacaoedi_campo_tabela_valor registroCampoTabelaValor, editipo_registro_campo registroCampo)
        {
            object resultado = null;
            if (registroCampo.tipocamposql == (int)TipoCampo.INT) //Inteiro (Int32)
            {
                if (registroCampoTabelaValor.valorgravar.Length > 0 && IsNumeric(registroCampoTabelaValor.valorgravar))
                    resultado = Convert.ToInt32(registroCampoTabelaValor.valorgravar);
                else
                    resultado = null;
            }
            else if (registroCampo.tipocamposql == (int)TipoCampo.DOUBLE) //Decimal double
            {
                if (registroCampoTabelaValor.valorgravar.Length > 0)
                {
                    // Separators are stripped from valorgravar itself, changing the loaded lookup
                    // row. Stripping again gives the same text, so repeated calls return the same
                    // decimal. Text that is still non-numeric makes Convert.ToDecimal throw.
                    if (registroCampoTabelaValor.valorgravar.Contains(".") || registroCampoTabelaValor.valorgravar.Contains(","))
                        registroCampoTabelaValor.valorgravar = registroCampoTabelaValor.valorgravar.Replace(".", "").Replace(",", "");
                    if (!IsNumeric(registroCampoTabelaValor.valorgravar))
                    {
                        resultado = null;
                    }

                    var div = "1" + string.Join("", Enumerable.Repeat("0", registroCampo.precisaodecimal.Value));
                    resultado = (Convert.ToDecimal(registroCampoTabelaValor.valorgravar) / Convert.ToDecimal(div));
                }
            }
            else if (registroCampo.tipocamposql == (int)TipoCampo.TEXT) //"Alfanumerico"
            {
                if (registroCampoTabelaValor.valorgravar.Length > 0)
                    resultado = registroCampoTabelaValor.valorgravar.Trim();
            }
            else if (registroCampo.tipocamposql == (int)TipoCampo.DATE ||
                     registroCampo.tipocamposql == (int)TipoCampo.TIME ||
                     registroCampo.tipocamposql == (int)TipoCampo.DATETIME)
            {
                if ((registroCampoTabelaValor.valorgravar.Length > 0 && IsNumeric(registroCampoTabelaValor.valorgravar.Replace("/", "").Replace(":", "").Replace(" ", "").Replace("-", ""))) || (registroCampo.mascara.Contains("MON")))
                {
                    try
                    {
                        // Same mask translation as in LerCampoArquivo. Here the database fallback
                        // has no catch of its own, so its failure reaches CarregaDado's lookup
                        // error.
                        var masc = registroCampo.mascara.ToLower().Replace("D", "d").Replace("mm", "MM").Replace("mi", "mm").Replace("Y", "y").Replace("h", "H").Replace("S", "s").Replace("24", "");
                        DateTime date = Convert.ToDateTime(DateTime.ParseExact(registroCampoTabelaValor.valorgravar, masc, System.Globalization.CultureInfo.InvariantCulture));
                        resultado = date;
                    }
                    catch (Exception)
                    {
                        using (var DBFuncao = new fnc_converte_dataFuncao(pTransacao.getContext()))
                        {
                            resultado = Convert.ToDateTime(DBFuncao.Executar(registroCampoTabelaValor.valorgravar, registroCampo.mascara, registroCampo.tipocamposql));
                        }
                        
                    }
                }
            }
            return resultado;
        }
    }
}
