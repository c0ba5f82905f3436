/*
 * Error flag and message, here with capitalised property names.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_integracao_associarocorrenciadocumento_processar
    {
        public bool Erro { get; set; }
        public string Mensagem { get; set; }
    }
}
