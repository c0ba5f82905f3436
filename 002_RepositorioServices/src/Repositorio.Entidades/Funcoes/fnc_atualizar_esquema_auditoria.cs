/*
 * Error flag and message, the same outcome shape as the other result holders.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_atualizar_esquema_auditoria
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
