using System;
using System.IO;
using System.Linq;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades;

namespace Repositorio.Services.MelbeLixAutomatico
{
    public partial class MelbeLixAutomatico
    {
        /// <summary>
        /// Entrada (tipo 2): baixa os arquivos da pasta do FTP do cadastro para a pasta base do serviço (CaminhoBase, ou a do
        /// executável) e grava na programação os nomes baixados; sem arquivos, "sem movimento"; FTP inacessível, erro.
        /// </summary>
        private void ImportacaoEDIWMS(Repositorio.Entidades.Repositorios.ediautomatico ediaut, Repositorio.Entidades.Repositorios.ediautomatico_log ediaut_log)
        {
            string endereco = EnderecoFTP(ediaut.servidorftpdestinatario);
            // A null or empty CaminhoBase falls back to the executable's folder. CreateDirectory
            // does nothing when the folder already exists.
            string pasta = String.IsNullOrEmpty(ParametroSistema.CaminhoBase) ? AppDomain.CurrentDomain.BaseDirectory : ParametroSistema.CaminhoBase;
            Directory.CreateDirectory(pasta);

            var arquivos = FTPObterListaArquivo(endereco, ediaut.usuarioftpdestinatario, ediaut.senhaftpdestinatario, true);
            // Downloads happen inside Where, so only names that downloaded keep their place in the
            // list. ToList runs each download once; re-enumerating would repeat them. TrimEnd
            // strips the carriage return from each listing line.
            var baixados = (arquivos ?? Enumerable.Empty<string>()).Select(x => Path.GetFileName(x.TrimEnd('\r')))
                .Where(x => FTPDownload(endereco, ediaut.usuarioftpdestinatario, ediaut.senhaftpdestinatario, true, x, pasta)).ToList();

            using (var repositorioLog = new ediautomatico_logRepositorio(log.GravaLog))
            {
                var _ediaut_log = repositorioLog.Find(ediaut_log.grupo, ediaut_log.empresa, ediaut_log.sequencia, ediaut_log.sequenciaprogramacao);
                // A null listing is an error. A listing whose files all failed to download still
                // counts as no movement.
                _ediaut_log.situacaoarquivo = (int)(arquivos == null ? enuSituacaoGeracaoArquivoECommerce.Error
                    : baixados.Count == 0 ? enuSituacaoGeracaoArquivoECommerce.SemMovimento : enuSituacaoGeracaoArquivoECommerce.EmGeracao);
                _ediaut_log.nomearquivo = string.Join(";", baixados);
                repositorioLog.Atualizar(_ediaut_log, new string[] { "situacaoarquivo", "nomearquivo" });
                repositorioLog.SaveAll();
            }
        }

        /// <summary>
        /// Envia o arquivo gerado para a pasta do FTP do cadastro (servidorftpdestinatario, com usuário e senha).
        /// </summary>
        private bool EnviarFTP(Repositorio.Entidades.Repositorios.ediautomatico ediaut, Repositorio.Entidades.Repositorios.ediautomatico_log ediaut_log, string pCaminhoArquivo, string pNomeArquivo)
        {
            return FTPUpload(EnderecoFTP(ediaut.servidorftpdestinatario) + "/" + pNomeArquivo, ediaut.usuarioftpdestinatario, ediaut.senhaftpdestinatario, true, pNomeArquivo, pCaminhoArquivo);
        }

        private static string EnderecoFTP(string pServidor)
        {
            return (pServidor.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase) ? pServidor : "ftp://" + pServidor).TrimEnd('/');
        }
    }
}
