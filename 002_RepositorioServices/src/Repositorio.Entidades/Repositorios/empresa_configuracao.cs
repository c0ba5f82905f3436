/*
 * Holds settings for each company, keyed by grupo then empresa. They cover the electronic document
 * web service key and the SEFAZ XML import choice, certificate serial number, vehicle document
 * manager token and code, infraction integration id, proxy server details, CT-e layout version,
 * emission environment and contingency options.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class empresa_configuracao
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        public string chaveacessowebservicedocumentoeletronico { get; set; }
        /// <summary>
        /// The only named member of this enum is Nao = 2. Any other int still fits, since a C# enum
        /// accepts every value of its underlying type.
        /// </summary>
        public enumimportacaoxmlsefaz importacaoxmlsefaz { get; set; }
        public string numeroserialcertificadodigital { get; set; }
        public string tokengerenciadoradocumentalveiculo { get; set; }
        public int? gerenciadoradocumentalveiculo { get; set; }
        public long? idcadastrointegracaoinfracao { get; set; }
        public string enderecoservidorproxy { get; set; }
        public int portaservidorproxy { get; set; }
        public string usuarioservidorproxy { get; set; }
        public string senhaservidorproxy { get; set; }
        public int prazocteaguardandoprocessarchaveacesso { get; set; }
        public string versaolayoutcte { get; set; }
        public int ambienteemissao { get; set; }
        public int contingencia { get; set; }
        public string servicovirtualcontingencia { get; set; }

        /// <summary>
        /// Valores de importacaoxmlsefaz.
        /// </summary>
        public enum enumimportacaoxmlsefaz
        {
            Nao = 2
        }
    }
}
