using System;
using System.Collections.Generic;

namespace Repositorio.Util
{
    public class PDF
    {
        public void Merge(string pDiretorioNomeArquivo, List<envPDF> pListaPDFMerge)
        {
            throw new NotImplementedException();
        }
    }
}
