using System;

namespace Repositorio.Entidades.SolreZo.Arquivo.Armazenamento
{
    public class HelperImage
    {
        public System.Drawing.Image GetThumbnail(System.IO.Stream pStreamOriginal, int pAltura, int pLargura)
        {
            throw new NotImplementedException();
        }
    }
}
