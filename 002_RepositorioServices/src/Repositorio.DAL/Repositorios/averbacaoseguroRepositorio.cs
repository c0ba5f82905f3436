/*
 * Repository for averbacaoseguro rows with one extra query. The query finds the rows tied to a
 * single manifesto document whose situacao is 1 or 3.
 */
using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class averbacaoseguroRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.averbacaoseguro>
    {
        public averbacaoseguroRepositorio()
        {
        }

        public averbacaoseguroRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public averbacaoseguroRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        /// <summary>
        /// Matches the full document key (grupo, empresa, filial, unidade, diferenciador, serie,
        /// numero), with tipodocumento fixed to the Manifesto enum value. A row with situacao 2 or
        /// any value other than 1 and 3 is left out, and no match gives an empty list.
        /// </summary>
        public List<Repositorio.Entidades.Repositorios.averbacaoseguro> averbacaoSeguroPendenteErroManifesto(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadornumero, int pSerie, int pNumero)
        {
            return Get(x => x.tipodocumento == (int)Repositorio.Util.enuTipoConhecimento.Manifesto && x.grupo == pGrupo && x.empresa == pEmpresa && x.filialdocumento == pFilial
                && x.unidadedocumento == pUnidade && x.diferenciadornumerodocumento == pDiferenciadornumero && x.seriedocumento == pSerie
                && x.numerodocumento == pNumero && (x.situacao == 1 || x.situacao == 3)).ToList();
        }
    }
}
