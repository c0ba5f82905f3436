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

        public Repositorio.Entidades.Funcoes.fnc_importar_abastecimento_ticketlog Executar(string p1, string p2, object pCnpjEstabelecimento, DateTime p4, object pPlaca, object p6, string p7, object p8, object p9, int pQuilometragem, object pCodigoTransacao, DateTime pNow, object pValorLitro, object pLitros, object pValorTransacao, object p16)
        {
            return ExecutarFuncao("fnc_importar_abastecimento_ticketlog", p1, p2, pCnpjEstabelecimento, p4, pPlaca, p6, p7, p8, p9, pQuilometragem, pCodigoTransacao, pNow, pValorLitro, pLitros, pValorTransacao, p16).FirstOrDefault();
        }
    }
}
