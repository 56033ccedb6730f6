/*
 * Maps one PRINT_LOG row for the object mapper; ID is the key column, and PRINT_TIME may stay
 * null.
 */
using System;
using DataProvider;

namespace BrireTo.Order.Model
{
    /// <summary>
    /// 打印记录日志
    /// </summary>
    [ModelDescription(TableName = "PRINT_LOG")]
    public class PRINT_LOGInfo
    {
        [PrimaryKey]
        public string ID { get; set; }
        public string JLBH { get; set; }
        public string PERSON_ID { get; set; }
        public DateTime? PRINT_TIME { get; set; }
    }
}
