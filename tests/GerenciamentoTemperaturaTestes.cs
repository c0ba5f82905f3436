/*
 * Exercises the temperature-management service against the database. The constructor seeds a
 * configuration row and clears the 12500–12599 id range and the plate's tracker events. Carga
 * inserts a load with two locations, and each test calls EnviarTemperatura, ConsultarTemperaturas
 * or AtualizarTemperatura, then reads the results back through Coluna or Banco.Coluna. The consult
 * and update tests send the load first.
 */
using Xunit;

namespace Tests
{
    /// <summary>
    /// GerenciamentoTemperatura.svc: cargas refrigeradas na Neokohm (REST), pelo substituto.
    /// </summary>
    public class GerenciamentoTemperaturaTestes : TestesServicosDeFora
    {
        public GerenciamentoTemperaturaTestes()
        {
            // ON CONFLICT DO NOTHING lets every test instance run this seed without a
            // duplicate-key error. The deletes match the ids and plate Carga uses, so a rerun
            // finds no leftover rows and the single-row reads by index 0 see only this run's data.
            Banco.Executar(@"INSERT INTO gerenciadoratemperatura_configuracao (id, token) VALUES (1, 'token-neokohm-12') ON CONFLICT (id) DO NOTHING;
                DELETE FROM gerenciamentotemperatura WHERE id BETWEEN 12500 AND 12599; DELETE FROM gerenciamentotemperatura_local WHERE idgerenciamentotemperatura BETWEEN 12500 AND 12599;
                DELETE FROM gerenciamentotemperatura_evento WHERE idgerenciamentotemperatura BETWEEN 12500 AND 12599; DELETE FROM rastreadora_evento WHERE veiculo = 'TMP1A12';");
        }

        private static void Carga(long pId, int pTemperaturaMinima)
        {
            // Only the id and the minimum temperature vary; the maximum stays -12 and
            // temperaturacet -15. With -18 the success case runs; with -45 the test expects a 400
            // quoting the range -45 to -12. The local rows use positional VALUES, so they depend
            // on the table's column order.
            Banco.Executar($@"INSERT INTO gerenciamentotemperatura (id, grupo, empresa, placa, situacao, idgerenciadoratemperatura, numcarga, datainicial, datafinal,
                    tempminima, tempmaxima, temperaturacet) VALUES ({pId}, 1250, 1, 'TMP1A12', 1, 1, 'CARGA-{pId}', '2026-03-02 08:00', '2026-03-03 18:00', {pTemperaturaMinima}, -12, -15);
                INSERT INTO gerenciamentotemperatura_local VALUES ({pId}, 1, 1, 'Curitiba', 'PR'), ({pId}, 2, 1, 'São Paulo', 'SP');");
        }

        private static object Coluna(string pColuna, long pId)
        {
            // The value comes back as an object, so Assert.Equal against an int literal passes
            // only when the column boxes as Int32.
            return Banco.Coluna($"SELECT {pColuna} FROM gerenciamentotemperatura WHERE id = {pId}")[0];
        }

        [Fact]
        public void EnviarTemperaturaAprovaOGerenciamento()
        {
            Carga(12500, -18);

            var retorno = new SolreZo.GerenciamentoTemperatura().EnviarTemperatura("12500");

            Assert.False(retorno.Erro, retorno.Mensagem);
            Assert.StartsWith("Sucesso. Código retorno: 200; NumCarga: CARGA-12500", retorno.Mensagem);
            Assert.Equal(3, Coluna("situacao", 12500));
            // The exact returned message must also be stored in gerenciamentotemperatura_xml for
            // the EnviarTemperatura call of this load.
            Assert.Equal(retorno.Mensagem, Banco.Coluna("SELECT mensagemretornodetalhada FROM gerenciamentotemperatura_xml WHERE idgerenciamentotemperatura = 12500 AND metodo = 'EnviarTemperatura'")[0]);
        }

        [Fact]
        public void TemperaturaForaDaFaixaAceitaRejeitaOGerenciamento()
        {
            Carga(12501, -45);

            var retorno = new SolreZo.GerenciamentoTemperatura().EnviarTemperatura("12501");

            Assert.True(retorno.Erro);
            Assert.Contains("Titulo Temperatura inválida, código retorno: 400; Mensagem: Temperatura inválida: faixa -45 a -12 °C", retorno.Mensagem);
            Assert.Equal(2, Coluna("situacao", 12501));
        }

        [Fact]
        public void ConsultarTemperaturasGravaOEventoDaCargaEmAberto()
        {
            Carga(12502, -18);
            new SolreZo.GerenciamentoTemperatura().EnviarTemperatura("12502");

            var retorno = new SolreZo.GerenciamentoTemperatura().ConsultarTemperaturas("1");

            Assert.False(retorno.Erro, retorno.Mensagem);
            // -15 is the temperaturacet that Carga wrote; the event is found by the plate shared
            // by all loads.
            Assert.Equal(-15m, Banco.Coluna("SELECT valorevento FROM rastreadora_evento WHERE veiculo = 'TMP1A12'")[0]);
        }

        [Fact]
        public void AtualizarTemperaturaComFimDeCargaEncerraAViagem()
        {
            Carga(12503, -18);
            new SolreZo.GerenciamentoTemperatura().EnviarTemperatura("12503");
            // An event on load 12503 with situacao 1 and tipoevento 2; AtualizarTemperatura is
            // expected to set the trip's closing date and move this event to situacao 3.
            Banco.Executar("INSERT INTO gerenciamentotemperatura_evento (id, idgerenciamentotemperatura, situacao, tipoevento) VALUES (12503, 12503, 1, 2)");

            var retorno = new SolreZo.GerenciamentoTemperatura().AtualizarTemperatura("12503");

            Assert.False(retorno.Erro, retorno.Mensagem);
            Assert.NotEqual(System.DBNull.Value, Coluna("dtencerramentoviagem", 12503));
            Assert.Equal(3, Banco.Coluna("SELECT situacao FROM gerenciamentotemperatura_evento WHERE id = 12503")[0]);
        }
    }
}
