namespace BrireTo.Order.Manager
{
    /// <summary>
    /// 一级商品类目数据
    /// </summary>
    public class Sort
    {
    }
}
