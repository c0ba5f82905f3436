/*
 * Exposes the IFusion operations as thin adapters. Each call takes its arguments as text and
 * creates a fresh Repositorio.Services.SolreZo.Fusion from the ParametroSistema, EventoWindowsLog
 * and EventoWindowsFonte that Startup set in its constructor. It converts the text to the numeric
 * types that object expects, returns the object's result unchanged and disposes the object when
 * the call ends.
 */
using Services.WS.Fusion;

namespace SolreZo
{
    public class Fusion : Startup, IFusion
    {
        public RetornoWSEnviarEntrega EnviarEntrega(string pID)
        {
            // The repository is built before the argument is parsed. A pID such as "abc" or one
            // beyond Int64 range throws FormatException or OverflowException only after
            // construction, and the using block still disposes the repository.
            using (Repositorio.Services.SolreZo.Fusion fusion = new Repositorio.Services.SolreZo.Fusion(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return fusion.EnviarEntrega(long.Parse(pID));
        }

        /// <summary>
        /// pGrupo and pEmpresa must be Int32 text, for example "12". pCnpjCpfCodigo is passed
        /// through as received, with no parsing.
        /// </summary>
        public RetornoWSEnviarCliente EnviarCliente(string pGrupo, string pEmpresa, string pCnpjCpfCodigo)
        {
            using (Repositorio.Services.SolreZo.Fusion fusion = new Repositorio.Services.SolreZo.Fusion(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return fusion.EnviarCliente(int.Parse(pGrupo), int.Parse(pEmpresa), pCnpjCpfCodigo);
        }

        public RetornoWSEnviarMotorista EnviarMotorista(string pGrupo, string pEmpresa, string pCnpjCpfCodigo)
        {
            using (Repositorio.Services.SolreZo.Fusion fusion = new Repositorio.Services.SolreZo.Fusion(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return fusion.EnviarMotorista(int.Parse(pGrupo), int.Parse(pEmpresa), pCnpjCpfCodigo);
        }

        public RetornoWSEnviarVeiculo EnviarVeiculo(string pGrupo, string pEmpresa, string pPlaca)
        {
            using (Repositorio.Services.SolreZo.Fusion fusion = new Repositorio.Services.SolreZo.Fusion(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return fusion.EnviarVeiculo(int.Parse(pGrupo), int.Parse(pEmpresa), pPlaca);
        }

        public RetornoWSBuscarCargas BuscarCargas(string pGrupo, string pEmpresa)
        {
            using (Repositorio.Services.SolreZo.Fusion fusion = new Repositorio.Services.SolreZo.Fusion(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return fusion.BuscarCargas(int.Parse(pGrupo), int.Parse(pEmpresa));
        }

        public RetornoWSConfirmarUtilizacaoCarga ConfirmarUtilizacaoCarga(string pIDCarga)
        {
            using (Repositorio.Services.SolreZo.Fusion fusion = new Repositorio.Services.SolreZo.Fusion(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return fusion.ConfirmarUtilizacaoCarga(long.Parse(pIDCarga));
        }
    }
}
