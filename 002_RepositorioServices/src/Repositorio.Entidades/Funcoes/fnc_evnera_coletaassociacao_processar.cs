/*
 * Result of the coleta association step: an Erro flag and a Mensagem.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_evnera_coletaassociacao_processar
    {
        public bool Erro { get; set; }
        public string Mensagem { get; set; }
    }
}
