/*
 * Builds the road modal (rodo) part of a CT-e 4.00 from a
 * fnc_documentoeletronicolote_retornar_cte400 row, and sets only its RNTRC. The static entry point
 * creates a new instance for each call. RetornaModalRodoviario resets Mensagens and returns null
 * unless ValidarDadosRodo accepts the row.
 */
namespace Repositorio.Services.SolreZo.DratevioVirtual2.CTe.v400
{
    using Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400;
    using Repositorio.Entidades.Funcoes;
    using DrateVio.Virtual.OpenAccess;
    using Repositorio.Util.Structs;
    using System.Collections.Generic;

    internal class XmlModal
    {
        public List<MessageWithComplement> Mensagens { get; set; }

        public static rodo GerarModalRodoviario(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            XmlModal classe = new XmlModal();
            return classe.RetornaModalRodoviario(pCTeEnvio);
        }

        public rodo RetornaModalRodoviario(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            Mensagens = new List<MessageWithComplement>();
            rodo resultado = null;

            //Validações antes de criar o Modal 
            if (this.ValidarDadosRodo(pCTeEnvio))
            {
                resultado = new rodo();

                // RNTRC is copied as is from numerorntrc.
                resultado.RNTRC = pCTeEnvio.numerorntrc;
            }

            return resultado;
        }

        private bool ValidarDadosRodo(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            bool resultado = true;
            string validacaoBase = string.Format("Filial {0}, Unidade {1}, Nro. CT-e {2}", pCTeEnvio.filial, pCTeEnvio.unidade, pCTeEnvio.numero);

            return resultado;
        }
    }
}
