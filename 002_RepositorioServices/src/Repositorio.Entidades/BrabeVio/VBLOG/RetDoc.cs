/*
 * One upload return per document, listed in grupoDoc.RetDoc: a code, the document key and a
 * description.
 */
namespace Repositorio.Entidades.BrabeVio.VBLOG
{
    public class RetDoc
    {
        public string Cod { get; set; }
        public string chDoc { get; set; }
        public string Desc { get; set; }
    }
}
