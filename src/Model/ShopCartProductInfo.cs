/*
 * Carries a cart line into ShopCartBLL's change methods and a joined list row back out. The out
 * type adds the product's name, price and image.
 */
namespace BrireTo.Order.Model
{
    /// <summary>
    /// 购物车商品
    /// </summary>
    public class ShopCartProductInfo
    {
        public string productId { get; set; }
        public int productNum { get; set; }
        /// <summary>
        /// 是否选中，0：不选中，非0：选中
        /// </summary>
        public int selFlag { get; set; }
        /// <summary>
        /// Forms the cart line key together with the user and the product id.
        /// </summary>
        public int productType { get; set; }
    }

    /// <summary>
    /// 购物车商品列表的一行
    /// </summary>
    public class ShopCartProductInfoOutData
    {
        public string productId { get; set; }
        public string productName { get; set; }
        public int productNum { get; set; }
        public int selFlag { get; set; }
        public decimal productPrice { get; set; }
        public string productImgUrl { get; set; }
    }
}
