/*
 * Card registration record named after fnc_api_cadastrocartao_processar. It identifies the
 * administrator, payee and responsible party by CNPJ/CPF strings.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_api_cadastrocartao_processar
    {
        public string cartaopadrao { get; set; }
        public bool ativoinativo { get; set; }
        public string cnpjcpfadministradora { get; set; }
        public string cnpjcpffavorecido { get; set; }
        public string cnpjcpfresponsavel { get; set; }
        /// <summary>
        /// numerocartao and codigobanco are long values, so any leading zeros are not kept.
        /// </summary>
        public long numerocartao { get; set; }
        public string utilizacao { get; set; }
        public long codigobanco { get; set; }
        public string nomefavorecido { get; set; }
        public string tipofavorecidoadiantamento { get; set; }
        public string tipofavorecidosaldo { get; set; }
    }
}
