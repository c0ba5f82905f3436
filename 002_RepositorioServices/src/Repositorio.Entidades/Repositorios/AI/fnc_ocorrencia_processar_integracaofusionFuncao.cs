using System;

namespace Repositorio.Entidades.Repositorios.AI
{
    public class fnc_ocorrencia_processar_integracaofusionFuncao
    {
        public fnc_ocorrencia_processar_integracaofusionFuncao()
        {
        }

        public fnc_ocorrencia_processar_integracaofusionFuncao(System.Data.Entity.DbContext p1)
        {
        }

        public object Executar(int p1, int pPgrupo, int pPempresa, object pT32_seq_pedido_erp, object pT15_tipo, object pT15_dataHora, int p7, int p8, string pJson)
        {
            throw new NotImplementedException();
        }
    }
}
