/*
 * Base for the EDI importers: subclasses implement file import and schedule processing, and report
 * a finished file with its schedule and log records by raising Complete through OnComplete.
 */
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using System;
using System.Collections.Generic;
using System.IO;

namespace Repositorio.Services.AvaImportEdi
{
    public abstract class IImport
    {
        public event EventHandler<EdiExecuteCompleteEventArgs> Complete;

        protected virtual void OnComplete(FileInfo fileinfo, ediprogramacao agenda, IList<EdiProgramacao_Log> retorno)
        {
            // Complete is null when nothing is subscribed, and in that case the notification is
            // skipped.
            if (Complete != null)
                this.Complete(this, new EdiExecuteCompleteEventArgs()
                {
                    Fileinfo = fileinfo,
                    Agenda = agenda,
                    Retorno = retorno
                });
        }

        public abstract IList<EdiProgramacao_Log> executeImport(FileInfo file, ediprogramacao agenda);
        public abstract void executeProcessing(ediprogramacao ediProgramacao);
    }

    public class EdiExecuteCompleteEventArgs : EventArgs
    {
        public IList<EdiProgramacao_Log> Retorno { get; set; }
        public FileInfo Fileinfo { get; set; }
        public ediprogramacao Agenda { get; set; }
    }
}
