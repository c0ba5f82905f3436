namespace Repositorio.Services.BrabeVio
{
    public class Documento
    {
        public static int ConhecimentoEletronico { get; set; }
        public static int NotaFiscalServico { get; set; }
        public static int Pedagio { get; set; }
    }
}
