namespace Repositorio.DAL.Entidades
{
    public class GerenciadoraRisco_Configuracao
    {
        public string usuariogerenciadorarisco { get; set; }
    }
}
