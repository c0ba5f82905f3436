using System;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace DrateVio.Virtual.OpenAccess
{
    /// <summary>
    /// Conversão de valores para os enums dos leiautes (pelo valor do XML, pelo nome ou pelo número).
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// Membro do enum cujo XmlEnum, nome ou valor numérico é pValor.
        /// </summary>
        public static T EnumValueOf<T>(string pValor)
        {
            FieldInfo campo = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(x => x.GetCustomAttribute<XmlEnumAttribute>()?.Name == pValor);
            return campo != null ? (T)campo.GetValue(null) : (T)Enum.Parse(typeof(T), pValor);
        }

        public static T EnumValueOf<T>(this object pValor)
        {
            return EnumValueOf<T>(pValor.ToString());
        }

        /// <summary>
        /// Indica se o valor está entre os informados.
        /// </summary>
        public static bool In<T>(this T pValor, params T[] pValores)
        {
            return pValores.Contains(pValor);
        }

        /// <summary>
        /// Valor numérico no formato dos leiautes: ponto decimal e pCasas casas decimais.
        /// </summary>
        public static string ToXmlValue(this decimal pValor, int pCasas = 2)
        {
            return pValor.ToString("F" + pCasas, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string ToXmlValue(this int pValor)
        {
            return pValor.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
