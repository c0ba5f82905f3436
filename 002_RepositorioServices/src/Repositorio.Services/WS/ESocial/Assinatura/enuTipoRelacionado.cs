/*
 * Related-type codes, where ConhecimentoEletronico is fixed at 6.
 */
namespace Repositorio.Services.WS.ESocial.Assinatura
{
    public enum enuTipoRelacionado
    {
        ConhecimentoEletronico = 6
    }
}
