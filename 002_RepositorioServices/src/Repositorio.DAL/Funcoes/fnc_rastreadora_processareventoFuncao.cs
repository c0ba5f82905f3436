namespace Repositorio.DAL.Funcoes
{
    public class fnc_rastreadora_processareventoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_rastreadora_processarevento>
    {
        public fnc_rastreadora_processareventoFuncao()
        {
        }

        public fnc_rastreadora_processareventoFuncao(object pContexto)
            : base(pContexto)
        {
        }

        public void Executar(Repositorio.Entidades.Funcoes.fnc_rastreadora_processareventoParametros pParametros)
        {
            ExecutarFuncao("fnc_rastreadora_processarevento", pParametros);
        }
    }
}
