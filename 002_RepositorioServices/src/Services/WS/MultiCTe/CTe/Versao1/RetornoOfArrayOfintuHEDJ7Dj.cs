/*
 * Reply wrapper pairing a Status flag and Mensagem with an int array.
 */
namespace Services.WS.MultiCTe.CTe.Versao1
{
    public class RetornoOfArrayOfintuHEDJ7Dj
    {
        public bool Status { get; set; }
        public string Mensagem { get; set; }
        public int[] Objeto { get; set; }
    }
}
