namespace Repositorio.Entidades.Funcoes
{
    public class fnc_rastreadora_processareventoParametros
    {
        public string pnGrupo { get; set; }
        public string pnEmpresa { get; set; }
        public string pcVeiculo { get; set; }
        public string pcCodigoEvento { get; set; }
        public string pdDataHoraEvento { get; set; }
        public decimal pnLatitudeRastreadora { get; set; }
        public decimal pnLongitudeRastreadora { get; set; }
        public decimal pnValorEvento { get; set; }
        public string pnIdGerenciamentoTemperatura { get; set; }
    }
}
