namespace Repositorio.Entidades.Funcoes
{
    public class fnc_avaproc_filaemailTemplateByFunctionParmsobjlayout
    {
        public static int LayoutDacte { get; set; }
    }
}
