/*
 * Plain cart-line records: the input form carries product id, quantity and selection flag, and the
 * output form adds product name, price held as a string, and image URL.
 */
namespace BrireTo.Order.Manager
{
    public class ShopCartProductData
    {
        public string productId;
        public int productNum;
        /// <summary>
        /// 是否选中，0：不选中，非0：选中
        /// </summary>
        public int selFlag;
    }

    public class ShopCartProductOutData
    {
        public string productId;
        public int productNum;
        public int selFlag;

        public string productName;
        public string productPrice;
        public string imgUrl;
    }

}
