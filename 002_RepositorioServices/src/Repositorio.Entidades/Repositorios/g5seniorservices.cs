using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class g5seniorservices
    {
        [Key]
        public string Url { get; set; }

        public Repositorio.Services.WS.ConheceCargas.resultadosExamesResultados3Out Resultados_3(string pUsuarioIntegracaoMedicinaSegurancaSenior, string pSenhaIntegracaoMedicinaSegurancaSenior, int p3, Repositorio.Services.WS.SistemaMedSegSenior.ResultadoExame.resultadosExamesResultados3In pEnvioWS)
        {
            throw new NotImplementedException();
        }
    }
}
