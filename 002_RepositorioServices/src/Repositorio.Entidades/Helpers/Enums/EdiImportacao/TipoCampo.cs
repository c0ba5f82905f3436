namespace Repositorio.Entidades.Helpers.Enums.EdiImportacao
{
    public enum TipoCampo
    {
        TEXT = 0,
        DATETIME = 1,
        TIME = 2,
        DATE = 3,
        DOUBLE = 4,
        INT = 5,
        Numero = 6,
        Texto = 7,
        Data = 8,
        DataHora = 9,
        Decimal = 10,
        NumeroNegativo = 11
    }
}
