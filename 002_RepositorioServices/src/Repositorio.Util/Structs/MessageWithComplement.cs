namespace Repositorio.Util.Structs
{
    /// <summary>
    /// Mensagem de validação com o complemento que identifica o registro a que se refere.
    /// </summary>
    public struct MessageWithComplement
    {
        public string Mensagem { get; private set; }
        public string Complemento { get; private set; }

        public static MessageWithComplement NewMessage(string pMensagem, string pComplemento = null)
        {
            return new MessageWithComplement { Mensagem = pMensagem, Complemento = pComplemento };
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Complemento) ? Mensagem : Complemento + ": " + Mensagem;
        }
    }
}
