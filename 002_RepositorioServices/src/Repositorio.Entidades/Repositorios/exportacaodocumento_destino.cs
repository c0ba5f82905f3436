using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class exportacaodocumento_destino
    {
        [Key]
        public int wstipoautenticacao { get; set; }
        public DateTime wstokenvalidade { get; set; }
        public int wsoauth2granttype { get; set; }
        public string wsoauth2accesstokenurl { get; set; }
        public string wsoauth2clientid { get; set; }
        public string wsoauth2clientsecret { get; set; }
        public string wsoauth2scope { get; set; }
        public string wssenha { get; set; }
    }
}
