namespace Repositorio.Entidades.Funcoes
{
    /// <summary>
    /// Leiaute de impressão pedido ao gerar o PDF de um documento da fila de e-mail.
    /// </summary>
    public enum fnc_avaproc_filaemailTemplateByFunctionParmsobjlayout
    {
        LayoutDacte = 1
    }
}
