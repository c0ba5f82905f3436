/*
 * Sends sixteen values for one transaction to fnc_importar_abastecimento_ticketlog and returns the
 * first row the function produces.
 */
using System;
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_importar_abastecimento_ticketlogFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_importar_abastecimento_ticketlog>
    {
        public fnc_importar_abastecimento_ticketlogFuncao()
        {
        }

        public fnc_importar_abastecimento_ticketlogFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// pHodometro and pHorimetro arrive as strings, pQuilometragem is an int, and pValorLitro,
        /// pLitros and pValorTransacao are decimals. Each value is passed on unchanged, and no
        /// parsing or validation happens in this method.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_importar_abastecimento_ticketlog Executar(string pCnpjCpfCodigoMotorista, string pNomeMotorista, string pCnpjEstabelecimento, DateTime pDataTransacao, string pPlaca, string pMatricula, string pNumeroCartao, string pHodometro, string pHorimetro, int pQuilometragem, long pCodigoTransacao, DateTime pDataImportacao, decimal pValorLitro, decimal pLitros, decimal pValorTransacao, string pDadosAdicionais)
        {
            // The order of the sixteen arguments here is the only thing that ties each one to its
            // parameter in the database function.
            return ExecutarFuncao("fnc_importar_abastecimento_ticketlog", pCnpjCpfCodigoMotorista, pNomeMotorista, pCnpjEstabelecimento, pDataTransacao, pPlaca, pMatricula, pNumeroCartao, pHodometro, pHorimetro, pQuilometragem, pCodigoTransacao, pDataImportacao, pValorLitro, pLitros, pValorTransacao, pDadosAdicionais).FirstOrDefault();
        }
    }
}
