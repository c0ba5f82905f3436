// Substituto da biblioteca GoogleMapsApi: a base dos pedidos às APIs do Google Maps.
using System.Collections.Generic;

namespace GoogleMapsApi.Entities.Common
{
    /// <summary>
    /// Base das requisições: a chave da API e os parâmetros da consulta.
    /// </summary>
    public abstract class MapsBaseRequest
    {
        public string ApiKey { get; set; }

        /// <summary>
        /// Parâmetros da consulta (nome e valor; valores nulos não vão).
        /// </summary>
        public virtual IDictionary<string, string> Parametros()
        {
            return new Dictionary<string, string> { { "key", ApiKey } };
        }
    }
}
