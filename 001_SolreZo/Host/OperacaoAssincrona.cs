using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using System.Xml;

namespace SolreZo.Host
{
    /// <summary>
    /// Operações que retornam Task&lt;T&gt; (ApiFinanceiro): o WCF do Mono não as conhece e serializaria a Task;
    /// aqui a resposta passa a ser o T e a operação espera a Task terminar.
    /// Operações que retornam XmlElement (EDIWS): o Mono não serializa o XmlElement nulo e o processo cai ao responder;
    /// aqui a resposta nula vai vazia.
    /// WebFaultException (no construtor do serviço ou na operação): o Mono responde toda falha com 500;
    /// aqui a resposta vai sem corpo, com o código HTTP que a exceção gravou em OutgoingResponse.StatusCode.
    /// </summary>
    public class OperacaoAssincrona : IServiceBehavior, IOperationBehavior, IOperationInvoker, IDispatchMessageInspector
    {
        private readonly IOperationInvoker original;

        public OperacaoAssincrona()
        {
        }

        private OperacaoAssincrona(IOperationInvoker pOriginal)
        {
            original = pOriginal;
        }

        public void ApplyDispatchBehavior(ServiceDescription pServico, ServiceHostBase pHost)
        {
            foreach (var despacho in pHost.ChannelDispatchers.OfType<ChannelDispatcher>().SelectMany(x => x.Endpoints))
            {
                despacho.DispatchRuntime.MessageInspectors.Add(this);
            }
            foreach (var operacao in pServico.Endpoints.SelectMany(x => x.Contract.Operations))
            {
                var retorno = operacao.Messages.Count > 1 ? operacao.Messages[1].Body.ReturnValue : null;
                if (retorno != null && retorno.Type.IsGenericType && retorno.Type.GetGenericTypeDefinition() == typeof(Task<>) && !operacao.Behaviors.Contains(typeof(OperacaoAssincrona)))
                {
                    retorno.Type = retorno.Type.GetGenericArguments()[0];
                    operacao.Behaviors.Add(this);
                }
                else if (retorno != null && retorno.Type == typeof(XmlElement) && !operacao.Behaviors.Contains(typeof(OperacaoAssincrona)))
                {
                    operacao.Behaviors.Add(this);
                }
            }
        }

        public void ApplyDispatchBehavior(OperationDescription pOperacao, DispatchOperation pDespacho)
        {
            pDespacho.Invoker = new OperacaoAssincrona(pDespacho.Invoker);
        }

        public object Invoke(object pInstancia, object[] pEntradas, out object[] pSaidas)
        {
            var resposta = original.Invoke(pInstancia, pEntradas, out pSaidas);
            var tarefa = resposta as Task;
            return tarefa != null ? tarefa.GetType().GetProperty("Result").GetValue(tarefa) : resposta ?? Stream.Null;
        }

        public void BeforeSendReply(ref Message pResposta, object pEstado)
        {
            var status = WebOperationContext.Current.OutgoingResponse.StatusCode;
            if (pResposta.IsFault && status != HttpStatusCode.OK)
            {
                pResposta = Message.CreateMessage(pResposta.Version, null);
                pResposta.Properties[HttpResponseMessageProperty.Name] = new HttpResponseMessageProperty { StatusCode = status, SuppressEntityBody = true };
            }
        }

        public object AfterReceiveRequest(ref Message pRequisicao, IClientChannel pCanal, InstanceContext pInstancia) => null;
        public object[] AllocateInputs() => original.AllocateInputs();
        public IAsyncResult InvokeBegin(object pInstancia, object[] pEntradas, AsyncCallback pRetorno, object pEstado) => throw new NotSupportedException();
        public object InvokeEnd(object pInstancia, out object[] pSaidas, IAsyncResult pResultado) => throw new NotSupportedException();
        public bool IsSynchronous => true;

        public void AddBindingParameters(ServiceDescription pServico, ServiceHostBase pHost, Collection<ServiceEndpoint> pEndpoints, BindingParameterCollection pParametros) { }
        public void Validate(ServiceDescription pServico, ServiceHostBase pHost) { }
        public void AddBindingParameters(OperationDescription pOperacao, BindingParameterCollection pParametros) { }
        public void ApplyClientBehavior(OperationDescription pOperacao, ClientOperation pCliente) { }
        public void Validate(OperationDescription pOperacao) { }
    }
}
