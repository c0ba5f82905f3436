/*
 * Request body of Resultados_3. XmlSerializer writes the string properties as given, and each int
 * that is paired with a ...Specified flag is left out of the XML unless that flag is true.
 */
namespace Repositorio.Services.WS.SistemaMedSegSenior.ResultadoExame
{
    public class resultadosExamesResultados3In
    {
        public int numEmp { get; set; }
        /// <summary>
        /// Must be set to true, or numEmp is omitted even when it holds a value such as 0.
        /// </summary>
        public bool numEmpSpecified { get; set; }
        public string datRes { get; set; }
        public int codFic { get; set; }
        public bool codFicSpecified { get; set; }
        public int oriExa { get; set; }
        public bool oriExaSpecified { get; set; }
        public int codExa { get; set; }
        public bool codExaSpecified { get; set; }
        public int codAte { get; set; }
        public bool codAteSpecified { get; set; }
        public string datSol { get; set; }
        public int codOem { get; set; }
        public bool codOemSpecified { get; set; }
        public string tipOpe { get; set; }
        public string sitExa { get; set; }
        public string tipExa { get; set; }
        public int codPar { get; set; }
        public bool codParSpecified { get; set; }
        public string norAlt { get; set; }
    }
}
