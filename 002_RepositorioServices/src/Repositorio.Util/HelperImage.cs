using System.Drawing;
using System.IO;

namespace Repositorio.Util
{
    /// <summary>
    /// Operações com imagens.
    /// </summary>
    public class HelperImage
    {
        /// <summary>
        /// Miniatura da imagem com a largura e a altura informadas.
        /// </summary>
        public Image GetThumbnail(Stream pImagem, int pLargura, int pAltura)
        {
            using (var imagem = Image.FromStream(pImagem))
            {
                return new Bitmap(imagem, pLargura, pAltura);
            }
        }
    }
}
