using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class xmldocumentoeletronicoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.xmldocumentoeletronico>
    {
        public xmldocumentoeletronicoRepositorio()
        {
        }

        public xmldocumentoeletronicoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public xmldocumentoeletronicoRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        public void IncluirXmlDocumentoEletronico(Repositorio.Entidades.Repositorios.xmldocumentoeletronico pXmldocidee)
        {
            throw new NotImplementedException();
        }
    }
}
