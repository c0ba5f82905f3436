using System;

namespace Repositorio.Entidades.Helpers.Enums.EdiImportacao
{
    public class CarregaDadosException
    {
        public CarregaDadosException()
        {
        }

        public CarregaDadosException(string p1)
        {
        }

        public CarregaDadosException(string p1, Exception pE)
        {
        }

        public string InnerException { get; set; }
        public string Message { get; set; }
    }
}
