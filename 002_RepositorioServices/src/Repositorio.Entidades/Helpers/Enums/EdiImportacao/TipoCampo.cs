namespace Repositorio.Entidades.Helpers.Enums.EdiImportacao
{
    /// <summary>
    /// Tipo do campo no leiaute (editipo_registro_campo.tipocamposql): 1 inteiro, 2 decimal, 3 alfanumérico, 4 data,
    /// 5 hora, 6 data/hora. Os nomes em português são os usados na montagem do INSERT.
    /// </summary>
    public enum TipoCampo
    {
        INT = 1,
        Numero = INT,
        DOUBLE = 2,
        Decimal = DOUBLE,
        TEXT = 3,
        Texto = TEXT,
        DATE = 4,
        Data = DATE,
        TIME = 5,
        DATETIME = 6,
        DataHora = DATETIME,
        NumeroNegativo = 7
    }
}
