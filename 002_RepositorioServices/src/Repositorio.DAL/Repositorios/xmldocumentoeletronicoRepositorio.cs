/*
 * Stores electronic document XML (xmldocumentoeletronico). IncluirXmlDocumentoEletronico sets
 * emissaoterceiro from a filial lookup in the same Contexto, copies dtinc into dtalt, then adds
 * and saves the entity at once.
 */
using Repositorio.DAL.Repositorios.Base;
using System;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class xmldocumentoeletronicoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.xmldocumentoeletronico>
    {
        public xmldocumentoeletronicoRepositorio()
        {
        }

        public xmldocumentoeletronicoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Hands a logging callback to the base class instead of a DbContext.
        /// </summary>
        public xmldocumentoeletronicoRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        /// <summary>
        /// Inclui o xml; é emissão de terceiro (emissaoterceiro 1) o documento cujo emitente é uma filial ativa.
        /// </summary>
        public void IncluirXmlDocumentoEletronico(Repositorio.Entidades.Repositorios.xmldocumentoeletronico pXmldocidee)
        {
            // Builds the filial repository on this Contexto so the lookup uses the same context;
            // the using block disposes it once the flag is set.
            using (var filialRepositorio = new filialRepositorio(Contexto))
            {
                // For example, an emitter CNPJ that matches only an inactive filial gets 2.
                pXmldocidee.emissaoterceiro = filialRepositorio.Get(x => x.cnpj == pXmldocidee.cnpjcpfcodigoemissor && x.ativoinativo == 1).Any() ? 1 : 2;
            }
            // A new record starts with its alteration date equal to its inclusion date.
            pXmldocidee.dtalt = pXmldocidee.dtinc;
            Adicionar(pXmldocidee);
            SaveAll();
        }
    }
}
