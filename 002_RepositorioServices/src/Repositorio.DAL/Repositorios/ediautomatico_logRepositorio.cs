using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class ediautomatico_logRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.ediautomatico_log>
    {
        public ediautomatico_logRepositorio()
        {
        }

        public ediautomatico_logRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public ediautomatico_logRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        /// <summary>
        /// Programações geradas (situação do arquivo 1) cujo horário já chegou, na ordem do horário.
        /// </summary>
        public List<Repositorio.Entidades.Repositorios.ediautomatico_log> BuscarProgramacao()
        {
            return Get(x => x.situacaoarquivo == 1).Where(x => x.dtprogramacao <= DateTime.Now).OrderBy(x => x.dtprogramacao).ToList();
        }

        /// <summary>
        /// Programações já processadas (situação do arquivo 2) com envio por e-mail ou FTP ainda pendente (situação 0) no
        /// cadastro do EDI automático que o pede.
        /// </summary>
        public List<Repositorio.Entidades.Repositorios.ediautomatico_log> BuscarProgramacaoPendente()
        {
            return Ler(@"SELECT l.* FROM ediautomatico_log l
                JOIN ediautomatico e ON e.grupo = l.grupo AND e.empresa = l.empresa AND e.sequencia = l.sequencia
                WHERE l.situacaoarquivo = 2
                  AND ((coalesce(e.emaildestinatario, '') <> '' AND l.situacaoemail = 0) OR (coalesce(e.servidorftpdestinatario, '') <> '' AND l.situacaoftp = 0))
                ORDER BY l.dtprogramacao");
        }
    }
}
