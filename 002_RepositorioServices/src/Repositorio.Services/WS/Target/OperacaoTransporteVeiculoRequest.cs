namespace Repositorio.Services.WS.Target
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Web.Services;
	using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
public partial class OperacaoTransporteVeiculoRequest {
    
    private string placaField;
    
    private string rNTRCField;
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string Placa {
        get {
            return this.placaField;
        }
        set {
            this.placaField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string RNTRC {
        get {
            return this.rNTRCField;
        }
        set {
            this.rNTRCField = value;
        }
    }
}
}
