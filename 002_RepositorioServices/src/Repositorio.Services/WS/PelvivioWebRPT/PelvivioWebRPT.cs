namespace Repositorio.Services.WS.PelvivioWebRPT {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GerarPDFCompletedEventHandler(object sender, GerarPDFCompletedEventArgs e);
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.example/ediws")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    public enum Situacaoprocessamento {
        
        /// <remarks/>
        Sucesso,
        
        /// <remarks/>
        Erro,
    }
}
