using System;

namespace DrateVio.Virtual.OpenAccess
{
    /// <summary>
    /// Limpezas feitas no objeto antes de serializá-lo.
    /// </summary>
    [Flags]
    public enum PreSerializeOptions
    {
        NoEmptyStrings = 1,
        NoEmptySubObjects = 2,
        NoNullsInLists = 4,
        NoXsiNil = 8
    }
}
