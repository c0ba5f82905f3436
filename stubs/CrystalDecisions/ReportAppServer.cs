// Substituto do Crystal Reports: tipos de CrystalDecisions.ReportAppServer usados por WebRPT.RPT.
using System.Collections.Generic;

namespace CrystalDecisions.ReportAppServer.DataDefModel
{
    public class GroupPath
    {
    }

    public class ParameterFieldDiscreteValue
    {
        public object Value { get; set; }
    }

    public interface ISCRParameterField
    {
        string Name { get; }
        IList<object> InitialValues { get; }
    }

    public class DataDefinition
    {
        public List<ISCRParameterField> ParameterFields { get; } = new List<ISCRParameterField>();
    }
}

namespace CrystalDecisions.ReportAppServer.Controllers
{
    using CrystalDecisions.ReportAppServer.DataDefModel;

    /// <summary>
    /// Acesso ao comando SQL do relatório.
    /// </summary>
    public interface ISCRRowsetController
    {
        void GetSQLStatement(GroupPath groupPath, out string sql);
    }

    public class DataDefController
    {
        public DataDefinition DataDefinition { get; } = new DataDefinition();
    }
}

namespace CrystalDecisions.ReportAppServer.ClientDoc
{
    using CrystalDecisions.ReportAppServer.Controllers;

    public class ReportClientDocument
    {
        public ISCRRowsetController RowsetController { get; internal set; }
        public DataDefController DataDefController { get; } = new DataDefController();
    }
}
