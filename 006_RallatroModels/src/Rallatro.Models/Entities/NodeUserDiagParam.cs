using System.ComponentModel.DataAnnotations;
using Rallatro.Diag;

namespace Rallatro.Models
{
    /// <summary>
    /// Контроллируемый параметр для пользовательской диагностики
    /// </summary>
    public class NodeUserDiagParam : UserDiagParam
    {

        /// <summary>
        /// Идентификатор объекта учета
        /// </summary>
        public int NodeId
        {
            get;
            set;
        }

        /// <summary>
        /// Needed explicitly, since the other constructor removes the implicit parameterless one.
        /// </summary>
        public NodeUserDiagParam()
        {
        }

        /// <summary>
        /// Base fields come from param through the base constructor; only NodeId is set here.
        /// </summary>
        public NodeUserDiagParam(int nodeId, UserDiagParam param) : base(param)
        {
            NodeId = nodeId;
        }

    }
}
