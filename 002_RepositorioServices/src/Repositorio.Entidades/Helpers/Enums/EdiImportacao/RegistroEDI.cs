using System.Collections.Generic;
using System.Linq;

namespace Repositorio.Entidades.Helpers.Enums.EdiImportacao
{
    /// <summary>
    /// Uma linha a incluir numa tabela, montada a partir do arquivo EDI. A chave (pkRegistro) é hierárquica: o registro
    /// filho começa pela chave do pai (fkRegistro) seguida de três dígitos, e o seguinte do mesmo nível soma um a eles.
    /// </summary>
    public class RegistroEDI
    {
        public RegistroEDI(string pPkRegistro, string pFkRegistro, string pNomeTabela, int pOrdem, bool pVisivel)
        {
            fkRegistro = pFkRegistro;
            pkRegistro = string.IsNullOrEmpty(pPkRegistro) ? pFkRegistro + "001" : pPkRegistro;
            nomeTabela = pNomeTabela;
            ordem = pOrdem;
            visivel = pVisivel;
        }

        public int ordem { get; set; }
        public string fkRegistro { get; set; }
        public string pkRegistro { get; set; }
        public string nomeTabela { get; set; }
        public bool visivel { get; set; }
        public List<CampoEDI> campos { get; set; } = new List<CampoEDI>();

        /// <summary>
        /// Inclui o campo no registro; um campo de mesmo nome já incluído é substituído ou, na operação Concatenar,
        /// recebe o novo valor ao final.
        /// </summary>
        public void addCampo(CampoEDI pCampo, TipoOperacao pTipoOperacao)
        {
            if (pCampo == null)
            {
                return;
            }
            var existente = campos.FirstOrDefault(x => x.campo != null && x.campo == pCampo.campo);
            if (existente == null)
            {
                campos.Add(pCampo);
            }
            else if (pTipoOperacao == TipoOperacao.Concatenar)
            {
                existente.valor = System.Convert.ToString(existente.valor) + System.Convert.ToString(pCampo.valor);
            }
            else
            {
                campos[campos.IndexOf(existente)] = pCampo;
            }
        }

        /// <summary>
        /// Chave do próximo registro do mesmo nível.
        /// </summary>
        public string nextPK()
        {
            return pkRegistro.Substring(0, pkRegistro.Length - 3) + (int.Parse(pkRegistro.Substring(pkRegistro.Length - 3)) + 1).ToString("D3");
        }
    }
}
