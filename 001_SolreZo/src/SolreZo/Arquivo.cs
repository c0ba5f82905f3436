/*
 * Serves file operations over WCF web endpoints. Most methods build a
 * Repositorio.Services.SolreZo.Arquivo from the ParametroSistema, EventoWindowsLog and
 * EventoWindowsFonte inherited from Startup, convert the string route values to numbers and return
 * what that service gives back. The streaming methods also set Content-Disposition and
 * Content-Type on WebOperationContext.Current.OutgoingResponse before returning the stream, so
 * they must run inside a live web request. DownloadFile and UploadFile skip the service and work
 * directly on the FileServer/Uploads folder under the application root.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web;
using System.Web.Hosting;

namespace SolreZo
{
    public class Arquivo : Startup, IArquivo
    {
        /// <summary>
        /// Returns the stored document for a download identifier as an octet-stream attachment, or
        /// null when the service finds nothing. For example, nomearquivo "nota" with extensao "xml"
        /// gives the header attachment; filename=nota.xml, unquoted.
        /// </summary>
        public Stream ExportaArquivo(string identificadorDownload)
        {
            Repositorio.Entidades.Funcoes.fnc_buscadocumentodownload objFileGet = new Repositorio.Services.SolreZo.Arquivo(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).ExportaArquivo(identificadorDownload);
            if (objFileGet != null)
            {
                string headerInfo = "attachment; filename=" + objFileGet.nomearquivo + "." + objFileGet.extensao;
                WebOperationContext.Current.OutgoingResponse.Headers["Content-Disposition"] = headerInfo;
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/octet-stream";

                // The content is already held as a byte array, so the MemoryStream only wraps it
                // to satisfy the Stream return type.
                MemoryStream file = new MemoryStream(objFileGet.conteudoarquivo);
                return file;
            }
            else
            {
                return null;
            }
        }

        public Stream DownloadFile(string fileName, string fileExtension)
        {
            // Name and extension are joined with a dot under the mapped Uploads folder.
            // CreateDirectory does nothing when the folder already exists.
            var filePath = Path.Combine(HostingEnvironment.MapPath("~/FileServer/Uploads"), fileName + "." + fileExtension);
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            // OpenOrCreate leaves an existing file untouched and creates an empty one when it is
            // missing, so File.OpenRead below always finds a file. A name with no stored file
            // therefore yields a zero-length download rather than an exception.
            var fs = new FileStream(filePath, FileMode.OpenOrCreate);
            fs.Close();
            fs.Dispose();

            string headerInfo = "attachment; filename=" + fileName + "." + fileExtension;
            WebOperationContext.Current.OutgoingResponse.Headers["Content-Disposition"] = headerInfo;
            WebOperationContext.Current.OutgoingResponse.ContentType = "application/octet-stream";
            return File.OpenRead(filePath);
        }

        /// <summary>
        /// Copies the request body to Uploads/fileName in 8192-byte chunks until Read returns 0.
        /// fileName is used as given, so it must already include any extension.
        /// </summary>
        public void UploadFile(string fileName, Stream stream)
        {
            var filePath = Path.Combine(HostingEnvironment.MapPath("~/FileServer/Uploads"), fileName);

            Directory.CreateDirectory(Path.GetDirectoryName(filePath));

            int length = 0;

            // FileMode.Create truncates a file that already has this name. The using block closes
            // the file even when Read or Write throws.
            using (FileStream writer = new FileStream(filePath, FileMode.Create))
            {
                int readCount;
                var buffer = new byte[8192];
                while ((readCount = stream.Read(buffer, 0, buffer.Length)) != 0)
                {
                    writer.Write(buffer, 0, readCount);
                    length += readCount;
                }
            }
        }

        /// <summary>
        /// Every flag arrives as text, and Int32.Parse throws FormatException on non-numeric input
        /// before the service runs. pCriarPasta is cast to enumCriarPasta, and that cast also
        /// accepts numbers that match no named member.
        /// </summary>
        public Repositorio.Entidades.SolreZo.Arquivo.RetGerarArquivoDownloadSAC GerarArquivoDownloadSAC(string pIdSolicitacaoDownload, string pCriarPasta, string pIncluirXMLEmissao, string pIncluirXMLCancelamento, string pIncluirPDFEmissao, string pIncluirPDFFatura, string pMesclarPDFEmissao, string pMesclarIncluirFatura)
        {
            return new Repositorio.Services.SolreZo.Arquivo(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).GerarArquivoDownloadSAC(
                Int64.Parse(pIdSolicitacaoDownload),
                (Repositorio.Entidades.SolreZo.Arquivo.enumCriarPasta)Int32.Parse(pCriarPasta),
                Int32.Parse(pIncluirXMLEmissao),
                Int32.Parse(pIncluirXMLCancelamento),
                Int32.Parse(pIncluirPDFEmissao),
                Int32.Parse(pIncluirPDFFatura),
                Int32.Parse(pMesclarPDFEmissao),
                Int32.Parse(pMesclarIncluirFatura));
        }

        /// <summary>
        /// Returns the thumbnail stream the service builds from id, width and height. It returns
        /// null when the result or its stream is missing. The download name always ends in .jpg,
        /// whatever the stored extension.
        /// </summary>
        public Stream GetArquivoBinarioImagemMiniatura(string pId, string pWidth, string pHeight)
        {
            Repositorio.Entidades.SolreZo.Arquivo.RetArquivoBinarioStream retArquivoBinarioStream = new Repositorio.Services.SolreZo.Arquivo(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).GetArquivoBinarioImagemMiniatura(pId, pWidth, pHeight);
            if (retArquivoBinarioStream != null && retArquivoBinarioStream.arquivoStream != null)
            {
                string headerInfo = "attachment; filename=" + retArquivoBinarioStream.arquivobinario.nomearquivo + ".jpg";
                WebOperationContext.Current.OutgoingResponse.Headers["Content-Disposition"] = headerInfo;
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/octet-stream";

                return retArquivoBinarioStream.arquivoStream;
            }
            else
            {
                return null;
            }
        }

        public Stream GetArquivoBinario(string pId)
        {
            // Passing explicit nulls overrides the parameter defaults. The Content-Disposition
            // then starts directly with filename=, and the content type falls back to
            // application/octet-stream.
            return GetArquivoBinarioHeaderInfo(pId, null, null);
        }

        /// <summary>
        /// The content type arrives with ';' in place of '/' and is converted back below. For
        /// example, "image;png" becomes image/png.
        /// </summary>
        public Stream GetArquivoBinarioHeaderInfo(string pId, string pHeaderInfo = "attachment;", string pContentType = "application;octet-stream")
        {
            try
            {
                // Convert.ToInt64 throws on non-numeric pId. The catch below turns that failure,
                // like any other, into a null result.
                Repositorio.Entidades.Repositorios.arquivobinario objArquivoBinario = new Repositorio.Services.SolreZo.Arquivo(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).GetArquivoBinarioHeaderInfo(Convert.ToInt64(pId));
                if (objArquivoBinario != null)
                {
                    MemoryStream file = new MemoryStream(objArquivoBinario.conteudoarquivo);
                    string headerInfo = "";
                    if (!string.IsNullOrEmpty(pHeaderInfo))
                    {
                        headerInfo += pHeaderInfo;
                    }
                    // The filename is quoted, and the extension is appended only when it is
                    // present. With pHeaderInfo "attachment;", nomearquivo "fatura" and extensao
                    // "pdf", the header is attachment;filename="fatura.pdf".
                    headerInfo += "filename=\"" + objArquivoBinario.nomearquivo;
                    if (!string.IsNullOrEmpty(objArquivoBinario.extensao))
                    {
                        headerInfo += "." + objArquivoBinario.extensao;
                    }
                    headerInfo += "\"";
                    WebOperationContext.Current.OutgoingResponse.Headers["Content-Disposition"] = headerInfo;
                    // An empty or null content type falls back to the same default as the
                    // parameter, so the Replace below always has text to work on.
                    if (string.IsNullOrEmpty(pContentType))
                    {
                        pContentType = "application;octet-stream";
                    }
                    WebOperationContext.Current.OutgoingResponse.ContentType = pContentType.Replace(";", "/");
                    // o tipo vem de quem pede: o navegador mostra o arquivo guardado, mas não roda script dele
                    WebOperationContext.Current.OutgoingResponse.Headers["Content-Security-Policy"] = "script-src 'none'";

                    return file;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public Repositorio.Entidades.SolreZo.Arquivo.Armazenamento.ValidarConfiguracaoArmazenamentoResponse ValidarConfiguracaoArmazenamento(Repositorio.Entidades.SolreZo.Arquivo.Armazenamento.ValidarConfiguracaoArmazenamentoRequest pValidarConfiguracaoArmazenamentoRequest)
        {
            return new Repositorio.Services.SolreZo.Arquivo(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).ValidarConfiguracaoArmazenamento(pValidarConfiguracaoArmazenamentoRequest);
        }

        /// <summary>
        /// This operation and the two below parse pId with Convert.ToInt64 and forward it to the
        /// service method of the same name. Convert.ToInt64 throws FormatException on non-numeric
        /// text and returns 0 for null.
        /// </summary>
        public Repositorio.Entidades.SolreZo.Arquivo.Armazenamento.SincronizarArmazenamentoResponse SincronizarArmazenamento(string pId)
        {
            return new Repositorio.Services.SolreZo.Arquivo(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).SincronizarArmazenamento(Convert.ToInt64(pId));
        }

        public Repositorio.Entidades.SolreZo.Arquivo.Armazenamento.ExcluirArquivoBinarioResponse ExcluirArquivoBinario(string pId)
        {
            return new Repositorio.Services.SolreZo.Arquivo(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).ExcluirArquivoBinario(Convert.ToInt64(pId));
        }

        public Repositorio.Entidades.SolreZo.Arquivo.Armazenamento.SincronizarArmazenamentoResponse AplicarPermissaoProprietario(string pId)
        {
            return new Repositorio.Services.SolreZo.Arquivo(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).AplicarPermissaoProprietario(Convert.ToInt64(pId));
        }
    }
}
