using Newtonsoft.Json;
using BrireTo.Order.Model;
using DataProvider;
using Newtonsoft.Json.Linq;

namespace BrireTo.Order.Manager.Manager_Base
{
    /// <summary>
    /// stm 控件 manager 不依赖与 stm控件 为了更方便扩张公用
    /// </summary>
    public class StimulsoftManager : WYlibManager
    {
        /// <summary>
        /// Only passes the data provider to the base class; no members of its own.
        /// </summary>
        internal StimulsoftManager(DataProvider.IDataProvider dataProvider)
            : base(dataProvider)
        { }
 
    }
}
