/*
 * Calls the Cadastro service for CEP lookup, CNPJ registry data and geocoding, and checks the
 * fields returned for known and unknown inputs. The geocoding tests first call Apontar for the
 * googleapigeocode row with id 1; the single-address test also checks that the row's qtdconsulta
 * counter goes up by one.
 */
using Repositorio.Entidades.SolreZo.Cadastro;
using System.Collections.Generic;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Cadastro.svc: CEP (ViaCEP), CNPJ (ReceitaWS) e geocodificação (Google), pelos substitutos.
    /// </summary>
    public class CadastroTestes : TestesServicosDeFora
    {
        [Fact]
        public void ConsultaCEPDevolveACidadeDoViaCep()
        {
            var cep = new SolreZo.Cadastro().ConsultaCEP("1", "1", "80010000");

            Assert.False(cep.erro);
            Assert.Equal("80010-000", cep.cep);
            Assert.Equal("Curitiba", cep.localidade);
            Assert.Equal("PR", cep.uf);
        }

        [Fact]
        public void CepDesconhecidoVoltaComErro()
        {
            // A CEP the lookup does not know comes back with erro true and no city.
            var cep = new SolreZo.Cadastro().ConsultaCEP("1", "1", "00001000");

            Assert.True(cep.erro);
            Assert.Null(cep.localidade);
        }

        [Fact]
        public void CadastrosDevolveARazaoSocialDoCnpj()
        {
            var cadastro = new SolreZo.Cadastro().Cadastros("1", "1", "11222333000181", "01012000");

            // The error description is passed as the assertion message, so a failure shows why the
            // lookup failed.
            Assert.False(cadastro.contemErro, cadastro.descricaoErro);
            Assert.Equal("11.222.333/0001-81", cadastro.cnpj);
            Assert.Equal("EMPRESA 11222333 LTDA", cadastro.razaoSocial);
        }

        [Fact]
        public void LocalizacaoDevolveOEnderecoECoordenadasEContaAConsulta()
        {
            Apontar("googleapigeocode", "urlgoogleapigeocode", "id = 1");
            // The counter is read before the call, so the assertion at the end can expect exactly
            // one more query.
            var consultas = (long)Banco.Coluna("SELECT qtdconsulta FROM googleapigeocode WHERE id = 1")[0];

            var local = new SolreZo.Cadastro().Localizacao("1", "1", "0", "0", "Rua XV de Novembro,Curitiba,PR,BR", "");

            Assert.False(local.erro, local.mensagem);
            Assert.Equal("Rua XV de Novembro", local.endereco);
            Assert.Equal("Curitiba", local.cidade);
            Assert.Equal("PR", local.uf);
            Assert.Equal("-25.4284", local.latitude);
            Assert.Equal(consultas + 1, (long)Banco.Coluna("SELECT qtdconsulta FROM googleapigeocode WHERE id = 1")[0]);
        }

        [Fact]
        public void BuscaLatLongPreencheCadaEndereco()
        {
            Apontar("googleapigeocode", "urlgoogleapigeocode", "id = 1");

            // Results come back in input order: the first entry gets coordinates, and the unknown
            // second address comes back with erro true.
            var enderecos = new SolreZo.Cadastro().BuscaLatLong(new List<BuscaLatLong>
            {
                new BuscaLatLong { endereco = "Avenida Paulista,São Paulo,SP,BR" },
                new BuscaLatLong { endereco = "Rua Sem Cidade,Lugar Nenhum,XX,BR" }
            });

            Assert.False(enderecos[0].erro);
            Assert.Equal("-23.5505", enderecos[0].latitude);
            Assert.Equal("-46.6333", enderecos[0].longitude);
            Assert.True(enderecos[1].erro);
        }
    }
}
