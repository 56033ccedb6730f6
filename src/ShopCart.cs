/*
 * Static entry points let a user add, change, remove or list shopping cart products. Each call
 * copies the request data into a model and passes it, with the user id, to a new ShopCartBLL
 * instance. Each call returns the BLL's integer code and message. Listing also turns BLL rows into
 * output records, with prices as two-decimal strings.
 */
using System.Collections.Generic;

namespace BrireTo.Order.Manager
{
    /// <summary>
    /// 购物车一级商品类目数据
    /// </summary>
    public class ShopCart
    {
        /// <summary>
        /// Nothing in this class assigns it, so it keeps the default 0, and every model built below
        /// and the list query use product type 0.
        /// </summary>
        private static readonly int productType;

        /// <summary>
        /// 添加商品到购物车
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="shopCartProductData"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public static int AddProductToShopCart(string userId, ShopCartProductData shopCartProductData, out string rMsg)
        {
            BLL.ShopCartBLL shopcartBll = new BLL.ShopCartBLL();
            Model.ShopCartProductInfo model = new Model.ShopCartProductInfo();
            model.productId = shopCartProductData.productId;
            model.productNum = shopCartProductData.productNum;
            model.selFlag = shopCartProductData.selFlag;
            model.productType = productType;
            return shopcartBll.AddProductToShopCart(userId, model, out rMsg);
        }

        /// <summary>
        /// Builds the same model as AddProductToShopCart, including productNum and selFlag, but
        /// hands it to ModifyShopcartProductNumber.
        /// </summary>
        public static int ModyfiyProductToShopCart(string userId, ShopCartProductData shopCartProductData, out string rMsg)
        {
            BLL.ShopCartBLL shopcartBll = new BLL.ShopCartBLL();
            Model.ShopCartProductInfo model = new Model.ShopCartProductInfo();
            model.productId = shopCartProductData.productId;
            model.productNum = shopCartProductData.productNum;
            model.selFlag = shopCartProductData.selFlag;
            model.productType = productType;
            return shopcartBll.ModifyShopcartProductNumber(userId, model, out rMsg);
        }

        /// <summary>
        /// The model copy matches the other two writers, so productNum and selFlag are passed along
        /// even for a delete.
        /// </summary>
        public static int DeleteProductFromShopCart(string userId, ShopCartProductData shopCartProductData, out string rMsg)
        {
            BLL.ShopCartBLL shopcartBll = new BLL.ShopCartBLL();
            Model.ShopCartProductInfo model = new Model.ShopCartProductInfo();
            model.productId = shopCartProductData.productId;
            model.productNum = shopCartProductData.productNum;
            model.selFlag = shopCartProductData.selFlag;
            model.productType = productType;
            return shopcartBll.DeleteProductFromShopCart(userId, model, out rMsg);
        }

        public static int GetShopcartProductList(string userId, out List<ShopCartProductOutData> shopCartProductOutData, out string rMsg)
        {
            // The out values start empty, so on failure callers get a null list and whatever
            // message the BLL set.
            rMsg = "";
            shopCartProductOutData = null;
            BLL.ShopCartBLL shopcartBll = new BLL.ShopCartBLL();
            List<Model.ShopCartProductInfoOutData> listOutData = null;
            int code = shopcartBll.GetShopcartProductList(userId, productType, out listOutData, out rMsg);
            // Any nonzero BLL code becomes -1, so callers lose the specific code but keep rMsg,
            // and the out list stays null.
            if (code != 0)
            {
                return -1;
            }
            shopCartProductOutData = new List<ShopCartProductOutData>();
            foreach (Model.ShopCartProductInfoOutData data in listOutData)
            {
                // The price is formatted with F2 under the current culture, so 12.5 becomes
                // "12.50", and productImgUrl is copied to imgUrl.
                shopCartProductOutData.Add(new ShopCartProductOutData() {
                    productId = data.productId,
                    productName = data.productName,
                    productNum = data.productNum,
                    selFlag = data.selFlag,
                    productPrice = data.productPrice.ToString("F2"),
                    imgUrl = data.productImgUrl
                });
            }
            return 0;
        }
    }
}
