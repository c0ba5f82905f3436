/*
 * Asks a remote licensing service which product licences are available for this client and mirrors
 * the answer into the local product and licence tables. The request carries the client id, the
 * last query date stored in the aboutjetclass record, and the CNPJs of active headquarters
 * branches. Products are added or have their active flag synced, then each licence is matched to a
 * local row by the product's licence type and inserted or updated. Each repository is built on the
 * context taken from pTransacao. Once the product loop finishes, the stored query date is written
 * back, and errors are logged instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.Services.TaltaRix
{
    using Repositorio.Entidades.Repositorios;
    using Repositorio.DAL.Repositorios;
    using Repositorio.Services.Maintenance;
    using static Repositorio.Services.Maintenance.Enums;
    using Repositorio.DAL.Contexto;

    public partial class TaltaRix
    {
        public void ProcessarConsultarNovasLicenca(Transacao pTransacao, LogIncluir plog, aboutjetclass pAbout)
        {
            // Any exception outside the per-product loop ends the run here and is only logged, so
            // the stored query date is not updated when the failure comes before the final step.
            try
            {
                TelnetoIntegra.TelnetoIntegra ws = new TelnetoIntegra.TelnetoIntegra();

                // An empty URL makes Substring throw (start index -1) and a null one throws on
                // Length; both end in the outer catch.
                string url = pAbout.urlwspraxiointegra;
                // Ensures exactly one trailing slash so the relative path appended later joins
                // correctly: a base ending in "api" becomes "api/" and then
                // "api/licenca/retornarlicencadisponivel".
                if (url.Substring(url.Length - 1, 1) != "/")
                {
                    url += "/";
                }

                Repositorio.Entidades.TelnetoIntegra.Licenca.envRetornarLicencaDisponivel req = new Repositorio.Entidades.TelnetoIntegra.Licenca.envRetornarLicencaDisponivel();

                // Value throws when the client id is null, for example after the mismatch branch
                // below has cleared it, so later runs stop here and are logged until the id is set
                // again.
                req.idcliente = pAbout.idclientepraxiointegra.Value;
                // A missing last-query date sends the fixed early date, which asks the service for
                // everything since then.
                if (!pAbout.dtconsultapraxiointegralicenca.HasValue)
                {
                    req.dtconsulta = "1900-01-01";
                }
                else
                {
                    // If the stored date is today, the method returns before any web call or
                    // database write.
                    if (pAbout.dtconsultapraxiointegralicenca.Value.Date == DateTime.Now.Date)
                    {
                        return;
                    }
                    // The service expects the date as yyyy-MM-dd text; the same text is parsed
                    // back at the end and stored.
                    req.dtconsulta = pAbout.dtconsultapraxiointegralicenca.Value.ToString("yyyy-MM-dd");
                }

                using (filialRepositorio rep_filial = new filialRepositorio(pTransacao.getContext()))
                {
                    // ToList materialises the query before the loop so the repository can be
                    // disposed afterwards. Only active headquarters branches with a non-empty CNPJ
                    // are sent.
                    foreach (filial oFl in rep_filial.Get(x => x.matriz == 1
                        && !string.IsNullOrEmpty(x.cnpj)
                        && x.ativoinativo == 1).ToList())
                    {
                        // The list is created lazily, so with no matching branch the CNPJ list
                        // stays null in the request.
                        if (req.cnpjvalidarcadastro == null)
                        {
                            req.cnpjvalidarcadastro = new List<string>();
                        }

                        req.cnpjvalidarcadastro.Add(oFl.cnpj);
                    }
                }

                TelnetoIntegra.TelnetoIntegra.retornoRequestJSON ws_ret = ws.TransmitirTelnetoIntegra(
                    url + "licenca/retornarlicencadisponivel", pAbout.tokenpraxiointegra, req);
                // A transport-level failure is turned into an exception so the outer catch logs it
                // and the date is not advanced.
                if (ws_ret.erro)
                {
                    throw new Exception("Erro WSTelnetoIntegra");
                }

                System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
                Repositorio.Entidades.TelnetoIntegra.Licenca.retRetornarLicencaDisponivel ret =
                    js.Deserialize<Repositorio.Entidades.TelnetoIntegra.Licenca.retRetornarLicencaDisponivel>(ws_ret.jsonRetorno);
                if (ret.erro)
                {
                    // When the service reports that the client id does not match, the stored id is
                    // cleared and the method ends without processing products or moving the query
                    // date.
                    if (ret.idclientenaoconfere.HasValue && ret.idclientenaoconfere == true)
                    {
                        using (aboutjetclassRepositorio rep = new aboutjetclassRepositorio(pTransacao.getContext()))
                        {
                            // Loads the single configuration row fresh from this context instead
                            // of writing through the passed pAbout; FirstOrDefault returning null
                            // would throw and be logged.
                            aboutjetclass oAbout = rep.GetAll().FirstOrDefault();
                            oAbout.idclientepraxiointegra = null;
                            rep.Atualizar(oAbout, new string[] { "idclientepraxiointegra" });
                            rep.SaveAll();

                            pAbout = oAbout;
                        }
                        return;
                    }
                }

                // Any other service error ends the run through the outer catch.
                if (ret.erro)
                {
                    throw new Exception("Erro Consultar licença.");
                }

                if (ret.produto != null)
                {
                    foreach (var prod in ret.produto)
                    {
                        // A failure inside one product, including its insert or update, is logged
                        // and the loop moves on to the next product.
                        try
                        {
                            using (produtodistribuicaoRepositorio rep = new produtodistribuicaoRepositorio(pTransacao.getContext()))
                            {
                                // Products are keyed by the service's product id, which is also
                                // used as the local primary key on insert.
                                produtodistribuicao obj = rep.Get(x => x.id == prod.idproduto).FirstOrDefault();
                                if (obj == null)
                                {
                                    obj = new produtodistribuicao();
                                    obj.id = prod.idproduto;
                                    obj.nome = prod.nome;
                                    obj.tipolicenca = prod.tipolicenca;
                                    obj.ativo = prod.ativo;
                                    obj.dtinc = DateTime.Now;
                                    rep.Adicionar(obj);
                                    rep.SaveAll();
                                }
                                else
                                {
                                    // For an existing product only the active flag is synced; name
                                    // and licence type keep their stored values.
                                    if (obj.ativo != prod.ativo)
                                    {
                                        obj.ativo = prod.ativo;
                                        rep.Atualizar(obj, new string[] { "ativo" });
                                        rep.SaveAll();
                                    }
                                }

                                if (prod.licenca != null)
                                {
                                    foreach (var item in prod.licenca)
                                    {
                                        try
                                        {
                                            // A licence flagged with an error by the service is
                                            // skipped by throwing into the per-licence catch.
                                            if (item.erro)
                                            {
                                                throw new Exception("Erro Validar a licença.");
                                            }

                                            using (produtodistribuicao_licencaRepositorio rep_li = new produtodistribuicao_licencaRepositorio(pTransacao.getContext()))
                                            {
                                                int? nGrupo = null;
                                                int? nEmpresa = null;
                                                int? nFilial = null;
                                                produtodistribuicao_licenca licenca = null;

                                                // The stored product's tipolicenca, not the incoming
                                                // one, decides the key. Type 1 is one licence per
                                                // product, matched by a null filial, with grupo and
                                                // empresa left null on insert.
                                                if (obj.tipolicenca == 1)
                                                {
                                                    licenca = rep_li.Get(x => x.idproddist == prod.idproduto
                                                        && x.filial == null).FirstOrDefault();
                                                }
                                                else if (obj.tipolicenca == 2 || obj.tipolicenca == 3)
                                                {
                                                    // Types 2 and 3 locate the active branch by the
                                                    // licence's CNPJ. Type 2 keys on grupo, empresa and
                                                    // filial code, so a branch with grupo 1, empresa 2,
                                                    // codigo 5 gives (product, 1, 2, 5). Type 3 requires
                                                    // that branch to be a headquarters and leaves filial
                                                    // null, giving (product, 1, 2, null).
                                                    using (filialRepositorio rep_fi = new filialRepositorio(pTransacao.getContext()))
                                                    {
                                                        filial fil = rep_fi.Get(x => x.ativoinativo == 1
                                                            && x.cnpj == item.cnpj).FirstOrDefault();
                                                        if (fil == null)
                                                        {
                                                            throw new Exception("Erro CNPJ não encontrado.");
                                                        }
                                                        else
                                                        {
                                                            if (obj.tipolicenca == 3)
                                                            {
                                                                if (fil.matriz != 1)
                                                                {
                                                                    throw new Exception("Erro CNPJ não encontrado matriz.");
                                                                }
                                                            }

                                                            nGrupo = fil.grupo;
                                                            nEmpresa = fil.empresa;
                                                            if (obj.tipolicenca != 3)
                                                            {
                                                                nFilial = fil.codigo;
                                                            }
                                                        }
                                                    }

                                                    licenca = rep_li.Get(x => x.idproddist == prod.idproduto
                                                        && x.grupo == nGrupo
                                                        && x.empresa == nEmpresa
                                                        && x.filial == nFilial).FirstOrDefault();
                                                }

                                                // For a type other than 1, 2 or 3 no lookup runs, so
                                                // licenca stays null and a new row with null grupo,
                                                // empresa and filial is added on every run.
                                                if (licenca == null)
                                                {
                                                    licenca = new produtodistribuicao_licenca();
                                                    // The row id comes from the repository's Sequence
                                                    // call, not from the service.
                                                    licenca.id = rep_li.Sequence("produtodistribuicao_licenca", "manutencao", null, null, null, null, null, null);
                                                    licenca.idproddist = prod.idproduto;
                                                    licenca.grupo = nGrupo;
                                                    licenca.empresa = nEmpresa;
                                                    licenca.filial = nFilial;
                                                    licenca.situacao = item.situacao;
                                                    licenca.token = item.token;
                                                    licenca.validade = item.dtvalidade;
                                                    licenca.dtinc = DateTime.Now;
                                                    rep_li.Adicionar(licenca);
                                                    rep_li.SaveAll();
                                                }
                                                else
                                                {
                                                    // An existing licence keeps its key columns; only
                                                    // status, token, expiry and the change timestamp are
                                                    // written.
                                                    licenca.situacao = item.situacao;
                                                    licenca.token = item.token;
                                                    licenca.validade = item.dtvalidade;
                                                    licenca.dtalt = DateTime.Now;
                                                    rep_li.Atualizar(licenca, new string[] {"situacao", "token", "validade", "dtalt"});
                                                    rep_li.SaveAll();
                                                }
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            // A single licence's failure is logged and the loop
                                            // continues with the next licence of the same product.
                                            plog.GravarLog(enuTipoLog.ERRO, this.ToString()
                                                    + ".ProcessarVerificarLicenca", null, null, null, null,
                                                    null, null, null, null, null, null, null, null, null, null,
                                                    e, EventoWindowsLog, EventoWindowsFonte, null);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            plog.GravarLog(enuTipoLog.ERRO, this.ToString()
                                    + ".ProcessarVerificarLicenca", null, null, null, null,
                                    null, null, null, null, null, null, null, null, null, null,
                                    e, EventoWindowsLog, EventoWindowsFonte, null);
                        }
                    }
                }

                // Reached after the product loop even if some products or licences failed, since
                // those errors were caught inside the loop.
                using (aboutjetclassRepositorio rep = new aboutjetclassRepositorio(pTransacao.getContext()))
                {
                    aboutjetclass oAbout = rep.GetAll().FirstOrDefault();
                    // Stores the date that was sent in the request, parsed back from its
                    // yyyy-MM-dd text, not the current time; on a first run that is the fixed
                    // early date.
                    oAbout.dtconsultapraxiointegralicenca = Convert.ToDateTime(req.dtconsulta);
                    rep.Atualizar(oAbout, new string[] { "dtconsultapraxiointegralicenca" });
                    rep.SaveAll();
                }
            }
            catch (Exception e)
            {
                plog.GravarLog(enuTipoLog.ERRO, this.ToString()
                        + ".ProcessarVerificarLicenca", null, null, null, null,
                        null, null, null, null, null, null, null, null, null, null,
                        e, EventoWindowsLog, EventoWindowsFonte, null);
            }
        }
    }
}
