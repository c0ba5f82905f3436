using System;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2
{
    public class MessageWithComplement
    {
        public static MessageWithComplement NewMessage(string pMens, string p2)
        {
            throw new NotImplementedException();
        }

        public static MessageWithComplement NewMessage(string pMens)
        {
            throw new NotImplementedException();
        }
    }
}
