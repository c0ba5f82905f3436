using System;

namespace Tests
{
    /// <summary>
    /// Base dos testes que chamam o EDIWS: sobe os substitutos (stubs/Substitutos) neste processo, aponta o URLEDIWS do
    /// SolreZo para eles e, ao fim de cada teste, devolve ao parâmetro o valor que ele tinha.
    /// </summary>
    public abstract class TestesEDIWS : IDisposable
    {
        /// <summary>
        /// Read in the field initializer, which runs before the constructor body, so it holds the
        /// URLEDIWS value from before ApontarEDIWS and Dispose can write it back.
        /// </summary>
        private readonly string urlEDIWS = (string)Banco.Coluna("SELECT valorparametro FROM manutencao.gerenciamentoservico_parametro WHERE codigoservico = 33 AND nomeparametro = 'URLEDIWS'")[0];

        static TestesEDIWS()
        {
            global::Substitutos.Program.Iniciar("http://127.0.0.1:8092/");
        }

        protected TestesEDIWS()
        {
            ApontarEDIWS("http://127.0.0.1:8092/");
        }

        protected static void ApontarEDIWS(string pUrl)
        {
            Banco.Parametro(33, "URLEDIWS", pUrl);
        }

        public void Dispose()
        {
            ApontarEDIWS(urlEDIWS);
        }
    }
}
