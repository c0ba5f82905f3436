using System;
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.Belnenor
{
    public class PreFatura
    {
        public List<object> Itens { get; set; }
        public DateTime? DataPreFatura { get; set; }

        public static PreFatura Deserialize(string pOuterXml)
        {
            throw new NotImplementedException();
        }
    }
}
