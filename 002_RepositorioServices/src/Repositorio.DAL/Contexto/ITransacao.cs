using System.Data.Entity;

namespace Repositorio.DAL.Contexto
{
    /// <summary>
    /// Transação vista por quem só precisa do contexto do banco.
    /// </summary>
    public interface ITransacao
    {
        DbContext getContext();
    }
}
