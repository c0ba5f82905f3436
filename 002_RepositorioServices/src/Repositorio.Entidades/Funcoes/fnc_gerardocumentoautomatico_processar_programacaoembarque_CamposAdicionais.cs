/*
 * Extra settings made of two bool switches plus grouping, company, vehicle and sequence values.
 * None is nullable, so unset ones read false, 0 or null.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_gerardocumentoautomatico_processar_programacaoembarque_CamposAdicionais
    {
        public bool calcularrotograma { get; set; }
        public int gruporotograma { get; set; }
        public int empresarotograma { get; set; }
        public string veiculorotograma { get; set; }
        public int sequenciarotograma { get; set; }
        public bool roteirizarrotograma { get; set; }
    }
}
