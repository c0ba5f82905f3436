namespace Repositorio.Entidades.Helpers.Enums.EdiImportacao
{
    public class EstruturaArquivoEDI
    {
        public static int Delimitadores { get; set; }
    }
}
