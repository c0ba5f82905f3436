using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Repositorio.Util
{
    /// <summary>
    /// Operações com arquivos PDF (PDFsharp).
    /// </summary>
    public class PDF
    {
        /// <summary>
        /// Grava em pArquivo um PDF com as páginas dos PDFs informados, na ordem da sequência.
        /// </summary>
        public void Merge(string pArquivo, List<envPDF> pPDFs)
        {
            using (var documento = new PdfDocument())
            {
                foreach (var pdf in pPDFs.OrderBy(x => x.sequencia))
                {
                    using (var origem = PdfReader.Open(new MemoryStream(pdf.conteudo), PdfDocumentOpenMode.Import))
                    {
                        foreach (var pagina in origem.Pages)
                        {
                            documento.AddPage(pagina);
                        }
                    }
                }
                documento.Save(pArquivo);
            }
        }
    }
}
