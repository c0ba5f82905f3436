using System;
using System.Collections.Generic;

namespace Repositorio.Services.Funcoes
{
    public class fnc_troca_numeros_documentos_na_impressaoFuncao
    {
        public fnc_troca_numeros_documentos_na_impressaoFuncao()
        {
        }

        public fnc_troca_numeros_documentos_na_impressaoFuncao(System.Data.Entity.DbContext p1)
        {
        }

        public List<object> ExecuteProc(string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8, string p9, string p10, string p11, string p12, string p13, string p14, string p15, string p16)
        {
            throw new NotImplementedException();
        }
    }
}
