/*
 * Adds a nested enum with the two values POST and GET to the partial class
 * ConsultarImportarDocumento.
 */
using System.Net.Http;
using Newtonsoft.Json.Converters;
using Google.Apis.Auth.OAuth2;
using Newtonsoft.Json;
using Repositorio.Entidades;
using Repositorio.DAL;
using System.Web;
using Microsoft.IdentityModel.Tokens;
using System.Security.Claims;
using Repositorio.Entidades.BrabeVio.VBLOG;
using Repositorio.Entidades.Util;
using System.Xml.Serialization;
using Repositorio.Util;

namespace Repositorio.Services.BrabeVio
{
    public partial class ConsultarImportarDocumento
    {
        /// <summary>
        /// No values are set explicitly, so POST is 0 and GET is 1, and reordering the members
        /// changes their numbers.
        /// </summary>
        public enum enuTipoMetodo { POST, GET }
    }
}
