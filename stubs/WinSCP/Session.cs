// Substituto da biblioteca WinSCP: sessão FTP/FTPS (Session, SessionOptions e o resultado de PutFiles) sobre o FluentFTP.
using System;
using System.IO;
using FluentFTP;

namespace WinSCP
{
    public enum Protocol
    {
        Ftp
    }

    public enum FtpSecure
    {
        Implicit,
        Explicit
    }

    public enum FtpMode
    {
        Passive,
        Active
    }

    /// <summary>
    /// Dados da conexão.
    /// </summary>
    public class SessionOptions
    {
        public Protocol Protocol { get; set; }
        public string HostName { get; set; }
        public int PortNumber { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public FtpSecure FtpSecure { get; set; }
        public FtpMode FtpMode { get; set; }
    }

    /// <summary>
    /// Resultado de uma transferência.
    /// </summary>
    public class TransferOperationResult
    {
        public bool IsSuccess { get; internal set; }
    }

    /// <summary>
    /// Sessão aberta com um servidor.
    /// </summary>
    public class Session : IDisposable
    {
        private FtpClient cliente;

        /// <summary>
        /// Pasta inicial da conta no servidor.
        /// </summary>
        public string HomePath
        {
            get { return cliente.GetWorkingDirectory(); }
        }

        public void Open(SessionOptions sessionOptions)
        {
            cliente = new FtpClient(sessionOptions.HostName, sessionOptions.UserName, sessionOptions.Password, sessionOptions.PortNumber);
            cliente.Config.EncryptionMode = sessionOptions.FtpSecure == FtpSecure.Implicit ? FtpEncryptionMode.Implicit : FtpEncryptionMode.Explicit;
            cliente.Config.DataConnectionType = sessionOptions.FtpMode == FtpMode.Passive ? FtpDataConnectionType.AutoPassive : FtpDataConnectionType.AutoActive;
            cliente.Connect();
        }

        /// <summary>
        /// Envia o arquivo local; remotePath terminado em "/" é a pasta de destino (o arquivo mantém o nome).
        /// </summary>
        public TransferOperationResult PutFiles(string localPath, string remotePath)
        {
            string destino = remotePath.EndsWith("/") ? remotePath + Path.GetFileName(localPath) : remotePath;
            return new TransferOperationResult { IsSuccess = cliente.UploadFile(localPath, destino) == FtpStatus.Success };
        }

        public void Dispose()
        {
            cliente?.Dispose();
        }
    }
}
