/*
 * Exposes IRastreadora by building a new Repositorio.Services.SolreZo.Rastreadora.Rastreadora from
 * the Startup settings on each call. Each method parses grupo, empresa and idRastreadora with
 * Int32.Parse and returns the repository result as is. The repository object is created without a
 * using block, and no exception is caught, so a parse failure such as a non-numeric idRastreadora
 * reaches the host.
 */
using System;
using Repositorio.Services.SolreZo.Rastreadora;
using Repositorio.Entidades.SolreZo.Rastreadora;

namespace SolreZo
{
    public class Rastreadora : Startup, IRastreadora
    {
        /// <summary>
        /// teclado is also parsed as Int32, so "01" becomes 1.
        /// </summary>
        public RetRastreadora ObterMacros(String grupo, String empresa, String idRastreadora, String teclado)
        {
            Repositorio.Services.SolreZo.Rastreadora.Rastreadora rastreadora = new Repositorio.Services.SolreZo.Rastreadora.Rastreadora(ParametroSistema, EventoWindowsLog, EventoWindowsFonte);
            return rastreadora.ObterMacros(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(idRastreadora), Int32.Parse(teclado));
        }

        /// <summary>
        /// placa is forwarded unchanged as text, as it is in RemoverAutorizarVeiculo; no trimming
        /// or case change happens here.
        /// </summary>
        public RetRastreadora AutorizarVeiculo(String grupo, String empresa, String idRastreadora, string placa)
        {
            Repositorio.Services.SolreZo.Rastreadora.Rastreadora rastreadora = new Repositorio.Services.SolreZo.Rastreadora.Rastreadora(ParametroSistema, EventoWindowsLog, EventoWindowsFonte);
            return rastreadora.AutorizarVeiculo(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(idRastreadora), placa);
        }

        public RetRastreadora RemoverAutorizarVeiculo(String grupo, String empresa, String idRastreadora, string placa)
        {
            Repositorio.Services.SolreZo.Rastreadora.Rastreadora rastreadora = new Repositorio.Services.SolreZo.Rastreadora.Rastreadora(ParametroSistema, EventoWindowsLog, EventoWindowsFonte);
            return rastreadora.RemoverAutorizarVeiculo(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(idRastreadora), placa);
        }

        public RetRastreadora BuscarContasRastreadora(String grupo, String empresa, String idRastreadora)
        {
            Repositorio.Services.SolreZo.Rastreadora.Rastreadora rastreadora = new Repositorio.Services.SolreZo.Rastreadora.Rastreadora(ParametroSistema, EventoWindowsLog, EventoWindowsFonte);
            return rastreadora.BuscarContasRastreadora(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(idRastreadora));
        }

        /// <summary>
        /// pCodigoConta stays a string, while the other three codes are parsed as Int32.
        /// </summary>
        public RetRastreadora BuscarVeiculoContaRastreadora(String grupo, String empresa, String idRastreadora, String pCodigoConta)
        {
            Repositorio.Services.SolreZo.Rastreadora.Rastreadora rastreadora = new Repositorio.Services.SolreZo.Rastreadora.Rastreadora(ParametroSistema, EventoWindowsLog, EventoWindowsFonte);
            return rastreadora.BuscarVeiculoContaRastreadora(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(idRastreadora), pCodigoConta);
        }
    }
}
