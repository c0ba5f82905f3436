namespace Repositorio.Entidades.Util
{
    public enum enuUnidadeEmailAutenticacaoSMTP
    {
        AutenticarAntesEnviar = 0
    }
}
