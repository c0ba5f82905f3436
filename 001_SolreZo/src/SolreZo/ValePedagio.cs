/*
 * Implements IValePedagio as a thin adapter: each operation parses its string arguments into
 * integers and forwards them to the repository ValePedagio method of the same name, returning that
 * result untouched. Each call creates a new repository from the Startup members ParametroSistema,
 * EventoWindowsLog and EventoWindowsFonte, and using disposes it when the call ends, so calls
 * never share a repository instance. Most operations take the same six keys: grupo, empresa,
 * filial, unidade, diferenciadorSequencia and sequencia. The two import operations take only grupo
 * and empresa, and the two tag queries take their own lookup fields.
 */
using ValePedagioRepository = Repositorio.Services.SolreZo.ValePedagio;
using Services.WS.ValePedagio;

namespace SolreZo
{
    /// <summary>
    /// The repository import is aliased because this class is also named ValePedagio and would
    /// otherwise hide that type inside this namespace.
    /// </summary>
    public class ValePedagio : Startup, IValePedagio
    {
        public RetornoValePedagio Transmitir(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorSequencia, string pSequencia)
        {
            using (ValePedagioRepository valePedagioRepository = new ValePedagioRepository(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                // Arguments are parsed left to right after the repository is constructed. With
                // pGrupo "1", pEmpresa "2" and pSequencia "x", the first five values parse and
                // int.Parse then throws FormatException on the sixth. The repository method never
                // runs, but the using block still disposes the repository. A null argument throws
                // ArgumentNullException in the same way.
                return valePedagioRepository.Transmitir(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pFilial), int.Parse(pUnidade), int.Parse(pDiferenciadorSequencia), int.Parse(pSequencia));
            }
        }

        public RetornoValePedagio Liberar(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorSequencia, string pSequencia)
        {
            using (ValePedagioRepository valePedagioRepository = new ValePedagioRepository(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return valePedagioRepository.Liberar(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pFilial), int.Parse(pUnidade), int.Parse(pDiferenciadorSequencia), int.Parse(pSequencia));
            }
        }

        public RetornoValePedagio Sincronizar(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorSequencia, string pSequencia)
        {
            using (ValePedagioRepository valePedagioRepository = new ValePedagioRepository(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return valePedagioRepository.Sincronizar(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pFilial), int.Parse(pUnidade), int.Parse(pDiferenciadorSequencia), int.Parse(pSequencia));
            }
        }

        public RetornoValePedagio Cancelar(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorSequencia, string pSequencia, string pMotivo)
        {
            using (ValePedagioRepository valePedagioRepository = new ValePedagioRepository(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                // pMotivo is the only string forwarded without parsing, so it reaches the
                // repository exactly as received, including null or empty.
                return valePedagioRepository.Cancelar(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pFilial), int.Parse(pUnidade), int.Parse(pDiferenciadorSequencia), int.Parse(pSequencia), pMotivo);
            }
        }

        public RetornoValePedagio ImportarExtrato(string pGrupo, string pEmpresa)
        {
            using (ValePedagioRepository valePedagioRepository = new ValePedagioRepository(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                // Takes only grupo and empresa, with no filial or sequence keys;
                // ImportarPracaPedagio below has the same shape.
                return valePedagioRepository.ImportarExtrato(int.Parse(pGrupo), int.Parse(pEmpresa));
            }
        }

        public RetornoValePedagio ImportarPracaPedagio(string pGrupo, string pEmpresa)
        {
            using (ValePedagioRepository valePedagioRepository = new ValePedagioRepository(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return valePedagioRepository.ImportarPracaPedagio(int.Parse(pGrupo), int.Parse(pEmpresa));
            }
        }

        public RetornoValePedagio ConsultarCartao(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorSequencia, string pSequencia)
        {
            using (ValePedagioRepository valePedagioRepository = new ValePedagioRepository(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return valePedagioRepository.ConsultarCartao(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pFilial), int.Parse(pUnidade), int.Parse(pDiferenciadorSequencia), int.Parse(pSequencia));
            }
        }

        public RetornoValePedagio IncluirAtualizarCartao(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorSequencia, string pSequencia)
        {
            using (ValePedagioRepository valePedagioRepository = new ValePedagioRepository(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return valePedagioRepository.IncluirAtualizarCartao(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pFilial), int.Parse(pUnidade), int.Parse(pDiferenciadorSequencia), int.Parse(pSequencia));
            }
        }

        public RetornoValePedagio BuscarValorValePedagio(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorSequencia, string pSequencia)
        {
            using (ValePedagioRepository valePedagioRepository = new ValePedagioRepository(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return valePedagioRepository.BuscarValorValePedagio(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pFilial), int.Parse(pUnidade), int.Parse(pDiferenciadorSequencia), int.Parse(pSequencia));
            }
        }

        public RetornoWSTag ConsultarTagPedagio(string pGrupo, string pEmpresa, string pNumeroTag, string pPlaca, string pCodigoCadastroFavorecido, string pAdministradora)
        {
            using (ValePedagioRepository valePedagioRepository = new ValePedagioRepository(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                // Optional lookup fields are normalized before the call: null or empty becomes
                // null, and any other value is trimmed, so " ABC1234 " becomes "ABC1234". A value
                // made only of spaces is not empty, so it reaches the repository as an empty
                // string rather than null. pAdministradora gets no such handling and must parse as
                // an integer.
                return valePedagioRepository.ConsultarTagPedagio(int.Parse(pGrupo), int.Parse(pEmpresa),
                    string.IsNullOrEmpty(pNumeroTag) ? null : pNumeroTag.Trim(),
                    string.IsNullOrEmpty(pPlaca) ? null : pPlaca.Trim(),
                    string.IsNullOrEmpty(pCodigoCadastroFavorecido) ? null : pCodigoCadastroFavorecido.Trim(),
                    int.Parse(pAdministradora));
            }
        }

        public RetornoValePedagio PagarPedagio(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorSequencia, string pSequencia)
        {
            using (ValePedagioRepository valePedagioRepository = new ValePedagioRepository(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return valePedagioRepository.PagarPedagio(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pFilial), int.Parse(pUnidade), int.Parse(pDiferenciadorSequencia), int.Parse(pSequencia));
            }
        }

        public RetornoValePedagioRecibo ObterReciboValePedagio(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorSequencia, string pSequencia)
        {
            using (ValePedagioRepository valePedagioRepository = new ValePedagioRepository(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                // Uses the same six keys as the other per-record operations but returns
                // RetornoValePedagioRecibo instead of RetornoValePedagio.
                return valePedagioRepository.ObterReciboValePedagio(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pFilial), int.Parse(pUnidade), int.Parse(pDiferenciadorSequencia), int.Parse(pSequencia));
            }
        }

        public RetornoWSTag ConsultarSituacaoTagVeiculo(string pGrupo, string pEmpresa, string pPlaca, string pAdministradora)
        {
            using (ValePedagioRepository valePedagioRepository = new ValePedagioRepository(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                // pPlaca is forwarded as received, without the null-or-empty mapping and trimming
                // that ConsultarTagPedagio applies, so any surrounding spaces reach the
                // repository.
                return valePedagioRepository.ConsultarSituacaoTagVeiculo(int.Parse(pGrupo), int.Parse(pEmpresa), pPlaca, int.Parse(pAdministradora));
            }
        }
    }
}
