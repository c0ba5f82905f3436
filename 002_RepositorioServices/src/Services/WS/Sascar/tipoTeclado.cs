namespace Services.WS.Sascar
{
	/// <remarks>
	/// Teclado das macros: Tecla (0) ou teclado (1).
	/// </remarks>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://webservice.web.integracao.sascar.com.br/")]
	public enum tipoTeclado {

		/// <remarks/>
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		Tecla,

		/// <remarks/>
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		Item1,
	}
}
