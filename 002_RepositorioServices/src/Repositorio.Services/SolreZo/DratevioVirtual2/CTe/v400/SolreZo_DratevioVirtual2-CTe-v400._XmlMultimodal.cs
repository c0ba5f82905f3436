/*
 * Builds the multimodal part of a CT-e 4.00 from a fnc_documentoeletronicolote_retornar_cte400
 * row. GerarMultiModal creates a new instance for each call, so each call starts with its own
 * empty Mensagens. RetornaMultiModal fills COTM, the negotiable indicator and the insurance block
 * when ValidarDadosMultiModal accepts the row, and returns null otherwise.
 */
namespace Repositorio.Services.SolreZo.DratevioVirtual2.CTe.v400
{
    using Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400;
    using Repositorio.Entidades.Funcoes;
    using DrateVio.Virtual.OpenAccess;
    using Repositorio.Util.Structs;
    using System.Collections.Generic;

    internal class XmlMultiModal
    {
        /// <summary>
        /// Replaced with a new empty list at the start of every RetornaMultiModal call.
        /// </summary>
        public List<MessageWithComplement> Mensagens { get; set; }

        public static multimodal GerarMultiModal(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            XmlMultiModal classe = new XmlMultiModal();
            return classe.RetornaMultiModal(pCTeEnvio);
        }

        public multimodal RetornaMultiModal(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            Mensagens = new List<MessageWithComplement>();
            multimodal resultado = null;

            //Validações antes de criar o Modal 
            if (this.ValidarDadosMultiModal(pCTeEnvio))
            {
                resultado = new multimodal();

                resultado.COTM = pCTeEnvio.codigootm;
                // negociavel is a nullable value that must be set here; it is converted to
                // multimodalIndNegociavel through EnumValueOf.
                resultado.indNegociavel = pCTeEnvio.negociavel.Value.EnumValueOf<multimodalIndNegociavel>();
                resultado.seg = MultiModalSeg(pCTeEnvio);
            }

            return resultado;
        }

        private multimodalSeg MultiModalSeg(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            multimodalSeg multimodalSeg = null;

            // The insurance block is built only when numeroaverbacaoseguradora has text. Otherwise
            // seg stays null, even if the insurer name, CNPJ or policy number are filled.
            if (!string.IsNullOrEmpty(pCTeEnvio.numeroaverbacaoseguradora))
            {
                multimodalSeg = new multimodalSeg();
                // The insurer name and CNPJ go into infSeg, while the policy and averbação numbers
                // go directly on multimodalSeg.
                multimodalSeg.infSeg.xSeg = pCTeEnvio.nomeseguradora;
                multimodalSeg.infSeg.CNPJ = pCTeEnvio.cnpjcpfcodigoseguradora;
                multimodalSeg.nApol = pCTeEnvio.numeroapoliceseguradora;
                multimodalSeg.nAver = pCTeEnvio.numeroaverbacaoseguradora;
            }

            return multimodalSeg;
        }

        private bool ValidarDadosMultiModal(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            bool resultado = true;
            string validacaoBase = string.Format("Filial {0}, Unidade {1}, Nro. CT-e {2}", pCTeEnvio.filial, pCTeEnvio.unidade, pCTeEnvio.numero);

            return resultado;
        }
    }
}
