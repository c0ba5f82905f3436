using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class reinf_declaracaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.reinf_declaracao>
    {
        public reinf_declaracaoRepositorio()
        {
        }

        public reinf_declaracaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Declarações da Reinf versão 1 com o fechamento enviado (situação 2) e o retorno ainda a consultar (menos de 3
        /// tentativas), do grupo e da empresa informados (0: todos).
        /// </summary>
        public List<Repositorio.Entidades.Repositorios.reinf_declaracao> BuscarDeclaracaoPendenteFechamento(int pGrupo, int pEmpresa)
        {
            return Get(x => x.versao == 1 && x.situacao == 2 && x.qtdtentativatransmissao < 3 && (pGrupo == 0 || x.grupo == pGrupo) && (pEmpresa == 0 || x.empresa == pEmpresa))
                .OrderBy(x => x.grupo).ThenBy(x => x.empresa).ThenBy(x => x.idreinfdeclaracao).ToList();
        }

        /// <summary>
        /// Grupos e empresas (Grupo, Empresa) com declarações da Reinf versão 2 pendentes (situação 1).
        /// </summary>
        public List<Repositorio.Entidades.Repositorios.reinf_declaracao> BuscarDeclaracaoPendentesV2Reinf()
        {
            return Contexto.Consultar<Repositorio.Entidades.Repositorios.reinf_declaracao>(
                "SELECT DISTINCT grupo AS \"Grupo\", empresa AS \"Empresa\" FROM reinf_declaracao WHERE versao = 2 AND situacao = 1 ORDER BY 1, 2");
        }
    }
}
