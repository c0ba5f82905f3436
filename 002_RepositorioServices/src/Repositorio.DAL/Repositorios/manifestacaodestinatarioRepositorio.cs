using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class manifestacaodestinatarioRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.manifestacaodestinatario>
    {
        public manifestacaodestinatarioRepositorio()
        {
        }

        public manifestacaodestinatarioRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Notas destinadas à empresa, incluídas a partir da data, ainda sem a nota fiscal de entrada gerada (situação 1).
        /// </summary>
        public List<Repositorio.Entidades.Repositorios.manifestacaodestinatario> BuscarDocumentoGerar(int pGrupo, int pEmpresa, DateTime pDtInclusaoFiltro)
        {
            return Ler(
                "SELECT * FROM manifestacaodestinatario WHERE grupo = @p0 AND empresa = @p1 AND situacaonotafiscalentrada = 1 AND dtinc >= @p2 ORDER BY sequencia", pGrupo, pEmpresa, pDtInclusaoFiltro);
        }
    }
}
