using System;
using System.Collections.Generic;
using Repositorio.DAL.Contexto;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    /// <summary>
    /// Rotinas da thread do PEF que as partes chamam e nenhuma tem: a escrever com as integrações (issue 16).
    /// </summary>
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Compõe as contas a pagar do contrato de frete (PEF) transmitido.
        /// </summary>
        private void Contaapagar_PEF_Compor(int pGrupo, int pEmpresa, long pSequencia, Transacao pTransacao, LogIncluir plog)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Encerra na administradora os contratos de frete (PEF) da lista.
        /// </summary>
        private void ProcessarEncerrarPEF(int pGrupo, int pEmpresa, int pFilial, List<pagamentoeletronicofrete> pPEF, Transacao pTransacao, LogIncluir plog)
        {
            throw new NotImplementedException();
        }
    }
}
