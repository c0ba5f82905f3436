using System;
using System.Collections.Generic;
using Repositorio.DAL.Contexto;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    /// <summary>
    /// Rotinas das threads de integração (gerenciamento de risco, PEF e averbação) que as partes chamam e nenhuma tem:
    /// a escrever com as integrações (issue 16).
    /// </summary>
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Envia à gerenciadora de risco as solicitações pendentes do grupo/empresa/filial da thread.
        /// </summary>
        private void ExecutaGerenciamentoRisco()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Envia as pré-solicitações de gerenciamento de risco geradas pela emissão automática.
        /// </summary>
        private void ExecutaGerarDocumentoAutomaticoPreGR()
        {
            throw new NotImplementedException();
        }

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

        /// <summary>
        /// Averba os documentos da lista (e repete as averbações recusadas com erro que pode ser reprocessado).
        /// </summary>
        private void ProcedimentoAverbacao_Repetir(List<averbacaoseguro> pAverbacao)
        {
            throw new NotImplementedException();
        }
    }
}
