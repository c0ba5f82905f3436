/*
 * Calls fnc_documentoeletronicoversaolayout_retornar and returns the first result row, or the
 * default value when the result is empty.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_documentoeletronicoversaolayout_retornarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_documentoeletronicoversaolayout_retornar>
    {
        public fnc_documentoeletronicoversaolayout_retornarFuncao()
        {
        }

        public fnc_documentoeletronicoversaolayout_retornarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// The ten arguments are sent by position. p1, p7 and p9 are int, and the rest,
        /// pChaveacesso included, are object.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_documentoeletronicoversaolayout_retornar Executar(int p1, object p2, object p3, object p4, object p5, object p6, int p7, object p8, int p9, object pChaveacesso)
        {
            return ExecutarFuncao("fnc_documentoeletronicoversaolayout_retornar", p1, p2, p3, p4, p5, p6, p7, p8, p9, pChaveacesso).FirstOrDefault();
        }
    }
}
