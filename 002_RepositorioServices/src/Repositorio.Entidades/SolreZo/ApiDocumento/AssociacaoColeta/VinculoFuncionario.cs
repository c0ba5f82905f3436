/*
 * Data nested as RetornoMotorista.vinculofuncionario. horastrabalhomes is a nullable DateTime, not
 * a number, and valorhora is a decimal.
 */
using System;

namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class VinculoFuncionario
    {
        public string funcionario { get; set; }
        public DateTime? horastrabalhomes { get; set; }
        public decimal valorhora { get; set; }
        public string trabalhaoficina { get; set; }
        public long codigocracha { get; set; }
    }
}
