/*
 * Unpacks a parameter object into the nine arguments of fnc_rastreadora_processarevento and
 * discards any result.
 */
namespace Repositorio.DAL.Funcoes
{
    public class fnc_rastreadora_processareventoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_rastreadora_processarevento>
    {
        public fnc_rastreadora_processareventoFuncao()
        {
        }

        public fnc_rastreadora_processareventoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Registra um evento recebido da rastreadora (posição e valor) para o veículo.
        /// </summary>
        public void Executar(Repositorio.Entidades.Funcoes.fnc_rastreadora_processareventoParametros pParametros)
        {
            // pParametros must not be null, because its members are read directly. The nine values
            // go from pnGrupo to pnIdGerenciamentoTemperatura in this fixed order, which must
            // match the parameters of the database function.
            ExecutarFuncao("fnc_rastreadora_processarevento", pParametros.pnGrupo, pParametros.pnEmpresa, pParametros.pcVeiculo, pParametros.pcCodigoEvento,
                pParametros.pdDataHoraEvento, pParametros.pnLatitudeRastreadora, pParametros.pnLongitudeRastreadora, pParametros.pnValorEvento,
                pParametros.pnIdGerenciamentoTemperatura);
        }
    }
}
