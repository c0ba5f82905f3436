namespace Repositorio.Util
{
    public class ENUM_ServicoCodigo
    {
        public static int CxExportacaoKnLogin { get; set; }
        public static int MDService { get; set; }
    }
}
