/*
 * Static string property ImportarAbastecimento, shared across the process and settable by any
 * code.
 */
namespace Repositorio.Services.Log
{
    public class SistemaLog
    {
        public static string ImportarAbastecimento { get; set; }
    }
}
