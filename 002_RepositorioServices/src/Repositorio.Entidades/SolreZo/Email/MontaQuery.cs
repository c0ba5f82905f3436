using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.Email
{
    /// <summary>
    /// Requisição de Email.svc/MontaQuery: a consulta cujos campos serão usados no modelo de e-mail.
    /// </summary>
    public class MontaQuery
    {
        public string query { get; set; }
    }

    /// <summary>
    /// Retorno de MontaQuery: os campos (colunas) da consulta, ou o erro do banco.
    /// </summary>
    public class MontaQueryRetorno
    {
        public bool isErro { get; set; }
        public string erro { get; set; }
        public List<string> campos { get; set; }
    }
}
