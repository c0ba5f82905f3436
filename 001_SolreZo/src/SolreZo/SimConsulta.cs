/*
 * Implements ISimConsulta by parsing each web call's string arguments into typed values and
 * delegating to the repository SimConsulta method of the same name. Every method builds a fresh
 * repository from the ParametroSistema, EventoWindowsLog and EventoWindowsFonte members inherited
 * from Startup, and using disposes it when the call returns, so no repository instance is shared
 * between requests.
 */
using SimConsultaRepository = Repositorio.Services.SolreZo.SimConsulta;
using Services.WS.SimConsulta;

namespace SolreZo
{
    /// <summary>
    /// The repository import is aliased because this class is also named SimConsulta and would
    /// otherwise hide that type inside this namespace.
    /// </summary>
    public class SimConsulta : Startup, ISimConsulta
    {
        public RetornoWSSimConsulta ConsultaSimNFeCompleta(string pGrupo, string pEmpresa, string pFilial, string pChaveAcesso, string pForcarDownload)
        {
            using (SimConsultaRepository _SimConsultaRepository = new SimConsultaRepository(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                // The repository is constructed before the arguments are parsed. If a value fails
                // to parse, the exception is thrown inside the using block and the repository is
                // still disposed. Grupo, empresa and filial must be integers, and bool.Parse
                // accepts pForcarDownload only as "true" or "false", in any letter case.
                return _SimConsultaRepository.ConsultaSimNFeCompleta(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pFilial), pChaveAcesso, bool.Parse(pForcarDownload));
            }
        }

        public RetornoWSSimConsulta ConsultaSimNFeResumida(string pGrupo, string pEmpresa, string pFilial, string pChaveAcesso)
        {
            using (SimConsultaRepository _SimConsultaRepository = new SimConsultaRepository(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                // The resumida variant takes the same keys but has no download flag.
                return _SimConsultaRepository.ConsultaSimNFeResumida(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pFilial), pChaveAcesso);
            }
        }

        public RetornoWSSimConsulta ConsultaSimSeguroDesemprego(string pGrupo, string pEmpresa, string pFilial, string pPIS)
        {
            using (SimConsultaRepository _SimConsultaRepository = new SimConsultaRepository(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return _SimConsultaRepository.ConsultaSimSeguroDesemprego(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pFilial), pPIS);
            }
        }

        public RetornoWSSimConsulta ConsultaSimSeguroDesempregoCPF(string pGrupo, string pEmpresa, string pFilial, string pCPF)
        {
            using (SimConsultaRepository _SimConsultaRepository = new SimConsultaRepository(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return _SimConsultaRepository.ConsultaSimSeguroDesempregoCPF(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pFilial), pCPF);
            }
        }

        public RetornoWSSimConsulta ConsultaANTT(string pGrupo, string pEmpresa, string pCnpjCpf)
        {
            using (SimConsultaRepository _SimConsultaRepository = new SimConsultaRepository(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                // ConsultaANTT is the only method here without a filial argument, and the CNPJ or
                // CPF string is passed through unchanged.
                return _SimConsultaRepository.ConsultaANTT(int.Parse(pGrupo), int.Parse(pEmpresa), pCnpjCpf);
            }
        }
    }
}
