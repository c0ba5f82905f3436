namespace Repositorio.Entidades.Helpers.Enums
{
    /// <summary>
    /// Bancos de dados suportados.
    /// </summary>
    public enum TipoBancoDados
    {
        SqlServer = 1,
        PostgreSQL = 2,
        Oracle = 3
    }

    /// <summary>
    /// Configurações globais da camada de dados.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// Banco de dados em uso.
        /// </summary>
        public static TipoBancoDados tipoBancoDados = TipoBancoDados.PostgreSQL;
    }
}
