/*
 * Registers a custom paper size as a form on a Windows printer through winspool P/Invoke. Sizes
 * are taken in millimetres and scaled to the thousandths of a millimetre FORM_INFO_1 expects. The
 * code then opens the printer, writes the form with SetForm or AddForm, falling back to the other
 * call, and closes the handle. The default-printer overload only resolves the printer name and
 * delegates. Failures surface as InvalidOperationException carrying the Win32 error code.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace WebRPT.Util
{
    /// <summary>
    /// Cria ou atualiza formulários de papel (tamanho personalizado) numa impressora do Windows (winspool).
    /// </summary>
    public static class ZENROTORCustomPrintForm
    {
        /// <summary>
        /// The field order and the Unicode string must match the native FORM_INFO_1W layout. Flags
        /// is never set, so it stays 0, which is a user form.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct FORM_INFO_1
        {
            public uint Flags;
            public string pName;
            public int Width;
            public int Height;
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool AddForm(IntPtr hPrinter, int Level, ref FORM_INFO_1 pForm);

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool SetForm(IntPtr hPrinter, string pFormName, int Level, ref FORM_INFO_1 pForm);

        /// <summary>
        /// Formulário pPaperName (largura e altura em milímetros) na impressora padrão.
        /// </summary>
        public static void AddCustomPaperSizeToDefaultPrinter(string pPaperName, float pWidth, float pHeight, bool pValorDefault)
        {
            // A new PrinterSettings reports the default printer's name.
            AddCustomPaperSize(new PrinterSettings().PrinterName, pPaperName, pWidth, pHeight, pValorDefault);
        }

        /// <summary>
        /// Formulário pPaperName (largura e altura em milímetros) na impressora pPrinterName; com pValorDefault
        /// um formulário de mesmo nome é atualizado, senão é incluído.
        /// </summary>
        public static void AddCustomPaperSize(string pPrinterName, string pPaperName, float pWidth, float pHeight, bool pValorDefault)
        {
            IntPtr impressora;
            // If the open fails, the exception is thrown before the try, so no handle is closed.
            if (!OpenPrinter(pPrinterName, out impressora, IntPtr.Zero))
            {
                throw new InvalidOperationException("Não foi possível abrir a impressora " + pPrinterName + ", erro " + Marshal.GetLastWin32Error());
            }
            try
            {
                // With millimetres multiplied by 1000, an 80 × 297.5 mm paper gives Width 80000
                // and Height 297500. Left and Top stay 0, so the printable area covers the whole
                // page, and the int cast drops anything below 0.001 mm.
                var formulario = new FORM_INFO_1
                {
                    pName = pPaperName,
                    Width = (int)(pWidth * 1000),
                    Height = (int)(pHeight * 1000),
                    Right = (int)(pWidth * 1000),
                    Bottom = (int)(pHeight * 1000)
                };
                bool gravou = pValorDefault ? SetForm(impressora, pPaperName, 1, ref formulario) : AddForm(impressora, 1, ref formulario);
                // If the first call fails, for instance SetForm on a name not yet defined, the
                // other call is tried. The error code then comes from the second failure.
                if (!gravou && !(pValorDefault ? AddForm(impressora, 1, ref formulario) : SetForm(impressora, pPaperName, 1, ref formulario)))
                {
                    throw new InvalidOperationException("Não foi possível gravar o formulário " + pPaperName + ", erro " + Marshal.GetLastWin32Error());
                }
            }
            finally
            {
                // Runs on success and on throw, so the handle never leaks.
                ClosePrinter(impressora);
            }
        }
    }
}
