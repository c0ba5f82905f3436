using System;
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.Arquivo.Armazenamento
{
    public class GoogleDrive
    {
        public GoogleDrive()
        {
        }

        public GoogleDrive(object pEmailcontaservico, object pEmailcontaprincipal, object pContagoogleworkspace, object pSenhacertificadodigital, object pCertificadodigital)
        {
        }

        public object Download(object pCaminhoarmazenamento)
        {
            throw new NotImplementedException();
        }

        public List<object> ProcurarArquivoId(object pDiretorioprincipal, object p2, bool p3)
        {
            throw new NotImplementedException();
        }

        public bool ArquivoExiste(object pIddiretorioprincipal)
        {
            throw new NotImplementedException();
        }

        public string CriarDiretorio(string pNomePastaData, string pIdPastaPrincipal)
        {
            throw new NotImplementedException();
        }

        public string UpLoad(string pNomeArquivo, object pExtensao, object pConteudoarquivo, string pIdPastaData)
        {
            throw new NotImplementedException();
        }

        public void Deletar(string pCaminhoArmazenagemArquivoOrigem)
        {
            throw new NotImplementedException();
        }

        public void PermissaoProprietario(object pCaminhoarmazenamento, string p2)
        {
            throw new NotImplementedException();
        }
    }
}
