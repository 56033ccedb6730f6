/*
 * Keeps each user's cart lines in B2C_SHOPCART on the BFB2C provider, keyed by user, product and
 * product type. The three changing methods build one parameter dictionary with Values and hand a
 * statement to Execute. Execute maps the affected-row count to a result code: 0 when a row
 * changed, 1 with a message when none did, and -1 with the exception text on failure. Adding first
 * tries to raise an existing line's count and inserts only when that update touches nothing. The
 * list query joins each line to B2C_PRODUCT for name, price and image.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BrireTo.Order.Manager.Manager_Base;
using BrireTo.Order.Model;

namespace BrireTo.Order.BLL
{
    /// <summary>
    /// 购物车：每个用户的商品和数量，商品名称、价格和图片取自商品表。
    /// 返回0为成功，否则非0，原因在rMsg中。
    /// </summary>
    public class ShopCartBLL
    {
        /// <summary>
        /// 添加商品到购物车，已有的商品累加数量
        /// </summary>
        public int AddProductToShopCart(string userId, ShopCartProductInfo model, out string rMsg)
        {
            // The lambda returns a fixed 1, so Execute reports success for both the update path
            // and the insert path.
            return Execute(model, out rMsg, db =>
            {
                Dictionary<string, object> values = Values(userId, model);
                // Adds to the stored count and overwrites SELFLAG; for example, a line holding 2
                // that gets 3 more ends at 5. An update count of 0 means no line exists for this
                // key yet.
                if (db.ExecuteNonQuery("update B2C_SHOPCART set PRODUCTNUM=PRODUCTNUM+@PRODUCTNUM,SELFLAG=@SELFLAG" + KeyFilter, values) == 0)
                {
                    db.ExecuteNonQuery("insert into B2C_SHOPCART (USERID,PRODUCTID,PRODUCTTYPE,PRODUCTNUM,SELFLAG) values (@USERID,@PRODUCTID,@PRODUCTTYPE,@PRODUCTNUM,@SELFLAG)", values);
                }
                return 1;
            });
        }

        /// <summary>
        /// 修改购物车中商品的数量
        /// </summary>
        public int ModifyShopcartProductNumber(string userId, ShopCartProductInfo model, out string rMsg)
        {
            // Sets the count outright instead of adding. When no line matches, the row count is 0
            // and Execute returns 1.
            return Execute(model, out rMsg, db =>
                db.ExecuteNonQuery("update B2C_SHOPCART set PRODUCTNUM=@PRODUCTNUM,SELFLAG=@SELFLAG" + KeyFilter, Values(userId, model)));
        }

        /// <summary>
        /// 从购物车删除商品
        /// </summary>
        public int DeleteProductFromShopCart(string userId, ShopCartProductInfo model, out string rMsg)
        {
            // A missing line gives result 1 through Execute, not an exception.
            return Execute(model, out rMsg, db =>
                db.ExecuteNonQuery("delete from B2C_SHOPCART" + KeyFilter, Values(userId, model)));
        }

        /// <summary>
        /// 取用户购物车中某类商品的列表
        /// </summary>
        public int GetShopcartProductList(string userId, int productType, out List<ShopCartProductInfoOutData> list, out string rMsg)
        {
            rMsg = "";
            list = null;
            try
            {
                // The inner join leaves out cart lines whose product has no B2C_PRODUCT row. Only
                // lines of the given product type are returned, ordered by product id.
                DataTable dt = BaseClass.GetDataprovider(DbConnection.BFB2C).ExecuteTable(
                    "select C.PRODUCTID,P.PRODUCTNAME,C.PRODUCTNUM,C.SELFLAG,P.PRICE,P.IMGURL from B2C_SHOPCART C,B2C_PRODUCT P"
                    + " where C.PRODUCTID=P.PRODUCTID and C.USERID=@USERID and C.PRODUCTTYPE=@PRODUCTTYPE order by C.PRODUCTID",
                    new Dictionary<string, object>() { { "USERID", userId }, { "PRODUCTTYPE", productType } });
                list = new List<ShopCartProductInfoOutData>();
                foreach (DataRow dr in dt.Rows)
                {
                    list.Add(new ShopCartProductInfoOutData()
                    {
                        productId = dr["PRODUCTID"].ToString(),
                        productName = dr["PRODUCTNAME"].ToString(),
                        productNum = Convert.ToInt32(dr["PRODUCTNUM"]),
                        selFlag = Convert.ToInt32(dr["SELFLAG"]),
                        productPrice = Convert.ToDecimal(dr["PRICE"]),
                        productImgUrl = dr["IMGURL"].ToString()
                    });
                }
                return 0;
            }
            catch (Exception ex)
            {
                // Resets list, so a failure partway through the loop never hands back a partly
                // filled list.
                list = null;
                rMsg = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Update and delete share this filter, so a line is addressed by all three key columns;
        /// the leading space lets it be appended directly to the statement.
        /// </summary>
        private const string KeyFilter = " where USERID=@USERID and PRODUCTID=@PRODUCTID and PRODUCTTYPE=@PRODUCTTYPE";

        /// <summary>
        /// Every statement gets all five parameters, including the ones it does not use.
        /// </summary>
        private static Dictionary<string, object> Values(string userId, ShopCartProductInfo model)
        {
            return new Dictionary<string, object>() { { "USERID", userId }, { "PRODUCTID", model.productId },
                { "PRODUCTTYPE", model.productType }, { "PRODUCTNUM", model.productNum }, { "SELFLAG", model.selFlag } };
        }

        /// <summary>
        /// 执行一次购物车的修改；affected rows为0时购物车中没有该商品
        /// </summary>
        private static int Execute(ShopCartProductInfo model, out string rMsg, Func<DataProvider.IDataProvider, int> change)
        {
            rMsg = "";
            try
            {
                // The provider is fetched anew on each call; change receives it and returns the
                // affected-row count.
                if (change(BaseClass.GetDataprovider(DbConnection.BFB2C)) > 0)
                {
                    return 0;
                }
                rMsg = "购物车中没有该商品:" + model.productId;
                return 1;
            }
            catch (Exception ex)
            {
                rMsg = ex.Message;
                return -1;
            }
        }
    }
}
