namespace Repositorio.Entidades.Procedures
{
    public class EDIFTP
    {
        public EDIFTP()
        {
        }

        public EDIFTP(object pDiretorioorigemimportacao, object pUsuarioftpimportacao, object pSenhaftpimportacao, object p4, object pCaminhopastaftp, object pMascaraarquivo)
        {
        }
    }
}
