namespace Repositorio.Entidades.Funcoes
{
    /// <summary>
    /// Retorno de fnc_delecaodinamica_registro: resultado de um lote de exclusão.
    /// </summary>
    public class fnc_delecaodinamica_registro
    {
        public bool retorno { get; set; }
        public string mensagem { get; set; }
        public int linhasafetadas { get; set; }
    }
}
