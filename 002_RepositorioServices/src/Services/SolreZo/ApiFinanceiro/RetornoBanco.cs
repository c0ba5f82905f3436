using System;

namespace Services.SolreZo.ApiFinanceiro
{
    public class RetornoBanco
    {
        public System.Threading.Tasks.Task<Repositorio.Entidades.SolreZo.ApiFinanceiro.retornoWsFinanceiro> Processa(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Entidades.Repositorios.fatura pPfatura, Repositorio.Entidades.Types.BancoBrasil.Metodo pMetodo, Repositorio.Util.RestRetorno pRetorno)
        {
            throw new NotImplementedException();
        }
    }
}
