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
public partial class RetificacaoOperacaoTransporteRequest {
    
    private int idOperacaoTransporteField;
    
    private bool idOperacaoTransporteFieldSpecified;
    
    private string nCMField;
    
    private System.Nullable<decimal> pesoCargaField;

    private bool pesoCargaFieldSpecified;
    
    private System.Nullable<int> municipioOrigemCodigoIBGEField;

    private bool municipioOrigemCodigoIBGEFieldSpecified;
    
    private System.Nullable<int> municipioDestinoCodigoIBGEField;

    private bool municipioDestinoCodigoIBGEFieldSpecified;
    
    private System.Nullable<System.DateTime> dataHoraInicioField;

    private bool dataHoraInicioFieldSpecified;
    
    private System.Nullable<System.DateTime> dataHoraTerminoField;

    private bool dataHoraTerminoFieldSpecified;
    
    private RetificacaoValoresRequest valoresField;
    
    private OperacaoTransporteVeiculoRequest[] veiculosField;
    
    public int IdOperacaoTransporte {
        get {
            return this.idOperacaoTransporteField;
        }
        set {
            this.idOperacaoTransporteField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool IdOperacaoTransporteSpecified {
        get {
            return this.idOperacaoTransporteFieldSpecified;
        }
        set {
            this.idOperacaoTransporteFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string NCM {
        get {
            return this.nCMField;
        }
        set {
            this.nCMField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<decimal> PesoCarga {
        get {
            return this.pesoCargaField;
        }
        set {
            this.pesoCargaField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PesoCargaSpecified {
        get {
            return this.pesoCargaFieldSpecified;
        }
        set {
            this.pesoCargaFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<int> MunicipioOrigemCodigoIBGE {
        get {
            return this.municipioOrigemCodigoIBGEField;
        }
        set {
            this.municipioOrigemCodigoIBGEField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MunicipioOrigemCodigoIBGESpecified {
        get {
            return this.municipioOrigemCodigoIBGEFieldSpecified;
        }
        set {
            this.municipioOrigemCodigoIBGEFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<int> MunicipioDestinoCodigoIBGE {
        get {
            return this.municipioDestinoCodigoIBGEField;
        }
        set {
            this.municipioDestinoCodigoIBGEField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MunicipioDestinoCodigoIBGESpecified {
        get {
            return this.municipioDestinoCodigoIBGEFieldSpecified;
        }
        set {
            this.municipioDestinoCodigoIBGEFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<System.DateTime> DataHoraInicio {
        get {
            return this.dataHoraInicioField;
        }
        set {
            this.dataHoraInicioField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DataHoraInicioSpecified {
        get {
            return this.dataHoraInicioFieldSpecified;
        }
        set {
            this.dataHoraInicioFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<System.DateTime> DataHoraTermino {
        get {
            return this.dataHoraTerminoField;
        }
        set {
            this.dataHoraTerminoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DataHoraTerminoSpecified {
        get {
            return this.dataHoraTerminoFieldSpecified;
        }
        set {
            this.dataHoraTerminoFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public RetificacaoValoresRequest Valores {
        get {
            return this.valoresField;
        }
        set {
            this.valoresField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
    public OperacaoTransporteVeiculoRequest[] Veiculos {
        get {
            return this.veiculosField;
        }
        set {
            this.veiculosField = value;
        }
    }
}
}
