namespace Repositorio.Entidades.SolreZo.IntegracaoVeiculo
{
    public class CadastroIntegracao
    {
        /// <summary>
        /// Tipo da integração (cadastrointegracao.tipointegracao).
        /// </summary>
        public enum TipoIntegracao
        {
            Smartec = 32
        }
    }
}
