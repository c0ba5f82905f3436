using System;

namespace Repositorio.Util.Helpers
{
    public class Xml
    {
        public static string RemoveDefaultNamespaces(object pLXml)
        {
            throw new NotImplementedException();
        }
    }
}
