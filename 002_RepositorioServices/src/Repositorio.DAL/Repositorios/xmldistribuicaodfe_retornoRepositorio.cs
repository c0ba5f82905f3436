/*
 * Repository for xmldistribuicaodfe_retorno entities that adds one Incluir method over
 * RepositorioBase. Either constructor may be used.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class xmldistribuicaodfe_retornoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.xmldistribuicaodfe_retorno>
    {
        public xmldistribuicaodfe_retornoRepositorio()
        {
        }

        public xmldistribuicaodfe_retornoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Inclui o retorno da consulta (gravado no SaveAll).
        /// </summary>
        public void Incluir(Repositorio.Entidades.Repositorios.xmldistribuicaodfe_retorno pXmldistribuicaodfe_ret)
        {
            // No SaveAll is called here, unlike IncluirXmlDocumentoEletronico, which saves
            // immediately.
            Adicionar(pXmldistribuicaodfe_ret);
        }
    }
}
