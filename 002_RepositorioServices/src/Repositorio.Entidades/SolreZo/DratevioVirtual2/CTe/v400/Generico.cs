using System;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Item nome/valor das listas em JSON da função fnc_documentoeletronicolote_retornar_cte400 (observações, taxas, duplicatas, autXML).
    /// </summary>
    public class Generico
    {
        public string nome { get; set; }
        public string valor { get; set; }
        public decimal? valornumerico { get; set; }
        public DateTime? valordatahora { get; set; }
    }
}
