/*
 * Answers registry lookups. Coordinates, registrations, postal codes and location are delegated to
 * a new Repositorio.Services.SolreZo.Cadastro per call. The remaining operations call no service
 * and return a fixed object with contemErro set and a text description. Most operations accept
 * grupo and empresa, but only Localizacao passes them on.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Repositorio.Entidades.SolreZo.Cadastro;
using Repositorio.Services.SolreZo;
using System.ServiceModel.Web;

namespace SolreZo
{
    public class Cadastro : Startup, ICadastro
    {
        public List<BuscaLatLong> BuscaLatLong(List<BuscaLatLong> buscaLatLong)
        {
            return new Repositorio.Services.SolreZo.Cadastro(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).BuscaLatLong(buscaLatLong);
        }

        /// <summary>
        /// Always returns an error result with a fixed message; none of its parameters are read.
        /// </summary>
        public BuscaXmlRetorno BuscaXML(string grupo, string empresa, string chaveacesso)
        {
            return new BuscaXmlRetorno()
            {
                contemErro = true,
                descricaoErro = "Método descontinuado",
            };
        }

        /// <summary>
        /// Only cnpjCpfCodigo and dataNascimento reach the service, and dataNascimento stays as
        /// text.
        /// </summary>
        public Repositorio.Entidades.SolreZo.Cadastro.Cadastro Cadastros(string grupo, string empresa, string cnpjCpfCodigo, string dataNascimento)
        {
            return new Repositorio.Services.SolreZo.Cadastro(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).Cadastros(cnpjCpfCodigo, dataNascimento);
        }

        /// <summary>
        /// Like ConsultaINSSDATAPREV, ObrigatoriedadeNfeFull and Veiculo below, this returns a
        /// fixed error result without reading its parameters.
        /// </summary>
        public ANTT ConsultaANTT(string grupo, string empresa, string cnpjCpfCodigo, string RNTRC)
        {
            return new ANTT()
            {
                contemErro = true,
                descricaoErro = "Método não homologado",
            };
        }

        public CEP ConsultaCEP(string grupo, string empresa, string CEP)
        {
            return new Repositorio.Services.SolreZo.Cadastro(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).ConsultaCEP(CEP); 
        }

        public INSSDATAPREV ConsultaINSSDATAPREV(string grupo, string empresa, string CNPJ)
        {
            return new INSSDATAPREV()
            {
                contemErro = true,
                descricaoErro = "Método não homologado",
            };
        }

        public Localizacao Localizacao(string grupo, string empresa, string latitude, string longitude, string enderecoConsulta, string componentesConsulta)
        {
            return new Repositorio.Services.SolreZo.Cadastro(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).Localizacao(
                Int32.Parse(grupo),
                Int32.Parse(empresa),
                Decimal.Parse(latitude.ToString().Replace(".", ",")),
                Decimal.Parse(longitude.ToString().Replace(".", ",")),
                enderecoConsulta,
                componentesConsulta);
        }

        public ObrigatoriedadeNfe ObrigatoriedadeNfeFull(string grupo, string empresa, string CNPJ, string IE, string UF)
        {
            return new ObrigatoriedadeNfe() {
                contemErro = true,
                descricaoErro = "Método não homologado"
            };
        }

        public Veiculo Veiculo(string grupo, string empresa, string UF, string placa, string renavam, string chassi)
        {
            return new Veiculo()
            {
                contemErro = true,
                descricaoErro = "Método não homologado",
            };
        }
    }
}
