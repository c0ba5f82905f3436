namespace Repositorio.Services.WS.Drateviovirtual2
{
    public class RetornoDrateVioVirtual2Simples
    {
        public bool CodigoRetorno { get; set; }
        public string DescricaoRetorno { get; set; }
    }
}
