using System.Net.Http;
using Newtonsoft.Json.Converters;
using Google.Apis.Auth.OAuth2;
using Newtonsoft.Json;
using Repositorio.Entidades;
using Repositorio.DAL;
using System.Web;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Repositorio.Entidades.BrabeVio.ServiceXML;
using Repositorio.Services.BrabeVio.Util;
using Repositorio.Entidades.BrabeVio.BLNFSE;
using Repositorio.Entidades.BrabeVio.ServiceXML.CTE;
using Repositorio.Entidades.BrabeVio.VBLOG;
using Repositorio.Entidades.BrabeVio.ServiceXML.NFSE;
using Repositorio.Entidades.BrabeVio.BLNFSE.ABRASF23;
using Repositorio.Entidades.Util;
using System.Xml.Serialization;
using Repositorio.Entidades.BrabeVio.BLNFSE.Objetos;
using Repositorio.Util;

namespace Repositorio.Services.BrabeVio
{
    public partial class ConsultarImportarDocumento
    {
        public enum enuTipoMetodo { POST, GET }
    }
}
