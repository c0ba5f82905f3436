using System;
using System.Collections.Generic;

namespace Repositorio.Services.Funcoes
{
    public class fnc_verifica_dados_imprimirFuncao
    {
        public fnc_verifica_dados_imprimirFuncao()
        {
        }

        public fnc_verifica_dados_imprimirFuncao(System.Data.Entity.DbContext p1)
        {
        }

        public List<Repositorio.Entidades.Funcoes.fnc_verifica_dados_imprimir> ExecuteProc(string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8, string p9, string p10, string p11, string p12, string p13, string p14, string p15, string p16, string p17, string p18)
        {
            throw new NotImplementedException();
        }
    }
}
