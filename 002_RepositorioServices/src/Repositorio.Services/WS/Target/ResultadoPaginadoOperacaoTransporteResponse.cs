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
public partial class ResultadoPaginadoOperacaoTransporteResponse {
    
    private ErroResponse erroField;
    
    private OperacaoTransporteResponse[] itensField;
    
    private int numeroPaginaField;

    private bool numeroPaginaFieldSpecified;
    
    private int quantidadeItensPorPaginaField;

    private bool quantidadeItensPorPaginaFieldSpecified;
    
    private int quantidadeTotalItensField;

    private bool quantidadeTotalItensFieldSpecified;
    
    private int quantidadeTotalPaginasField;

    private bool quantidadeTotalPaginasFieldSpecified;
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public ErroResponse Erro {
        get {
            return this.erroField;
        }
        set {
            this.erroField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
    public OperacaoTransporteResponse[] Itens {
        get {
            return this.itensField;
        }
        set {
            this.itensField = value;
        }
    }
    
    public int NumeroPagina {
        get {
            return this.numeroPaginaField;
        }
        set {
            this.numeroPaginaField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool NumeroPaginaSpecified {
        get {
            return this.numeroPaginaFieldSpecified;
        }
        set {
            this.numeroPaginaFieldSpecified = value;
        }
    }
    
    public int QuantidadeItensPorPagina {
        get {
            return this.quantidadeItensPorPaginaField;
        }
        set {
            this.quantidadeItensPorPaginaField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool QuantidadeItensPorPaginaSpecified {
        get {
            return this.quantidadeItensPorPaginaFieldSpecified;
        }
        set {
            this.quantidadeItensPorPaginaFieldSpecified = value;
        }
    }
    
    public int QuantidadeTotalItens {
        get {
            return this.quantidadeTotalItensField;
        }
        set {
            this.quantidadeTotalItensField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool QuantidadeTotalItensSpecified {
        get {
            return this.quantidadeTotalItensFieldSpecified;
        }
        set {
            this.quantidadeTotalItensFieldSpecified = value;
        }
    }
    
    public int QuantidadeTotalPaginas {
        get {
            return this.quantidadeTotalPaginasField;
        }
        set {
            this.quantidadeTotalPaginasField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool QuantidadeTotalPaginasSpecified {
        get {
            return this.quantidadeTotalPaginasFieldSpecified;
        }
        set {
            this.quantidadeTotalPaginasFieldSpecified = value;
        }
    }
}
}
