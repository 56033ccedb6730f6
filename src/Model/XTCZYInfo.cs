/*
 * Holds the operator id and name recorded with each change.
 */
namespace BrireTo.Order.Model
{
    /// <summary>
    /// 系统操作员
    /// </summary>
    public class XTCZYInfo
    {
        public string PERSON_ID { get; set; }
        public string PERSON_NAME { get; set; }
    }
}
