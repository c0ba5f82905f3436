/*
 * Three int codes, Vinculo, Acao and TipoCadastro, and a long integration id, all reading 0 when
 * unset.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_integracao_evnera_cadastros_pendente_envio
    {
        public int Vinculo { get; set; }
        public int Acao { get; set; }
        public int TipoCadastro { get; set; }
        public long IdIntegracao { get; set; }
    }
}
