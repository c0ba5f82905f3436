/*
 * Connection settings made up of a production URL, user credentials with a new-password field, and
 * a proxy address, port and credentials, beside an error flag and a message.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_geradados_macrorastreadora
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string urlProducao { get; set; }
        public string usuario { get; set; }
        public string senha { get; set; }
        public string novaSenha { get; set; }
        public string enderecoServidorProxy { get; set; }
        /// <summary>
        /// The proxy port is a non-nullable int, so it reads 0 when unset.
        /// </summary>
        public int portaServidorProxy { get; set; }
        public string usuarioServidorProxy { get; set; }
        public string senhaServidorProxy { get; set; }
        public int idRastreadoraConfiguracao { get; set; }
    }
}
