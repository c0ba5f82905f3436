using System;

namespace Repositorio.Entidades.SolreZo.Exportacao.EnviarFatura
{
    public class SI_ProcessaFatura_SyncService
    {
        public string Url { get; set; }
        public System.Net.NetworkCredential Credentials { get; set; }

        public DT_ProcessaFaturaResponseDados[] SI_ProcessaFatura_Sync(DT_ProcessaFatura pFatura_envio)
        {
            throw new NotImplementedException();
        }
    }
}
