using System.Collections.Generic;
using Xunit;

namespace BrireTo.Order.Manager.Tests
{
    public class ShopCartTests
    {
        public ShopCartTests()
        {
            Db.Exec("delete from B2C_PRODUCT where PRODUCTID in ('T1','T2')");
            Db.Exec("insert into B2C_PRODUCT (PRODUCTID,PRODUCTNAME,PRICE,IMGURL) values ('T1','茶',12.5,'/t1.png'),('T2','杯',3,'/t2.png')");
            Db.Exec("delete from B2C_SHOPCART where USERID like 'cart%'");
        }

        static int Add(string user, string id, int num, out string msg)
        {
            return ShopCart.AddProductToShopCart(user, new ShopCartProductData() { productId = id, productNum = num, selFlag = 1 }, out msg);
        }

        [Fact]
        public void AddedItemsAreListedWithNamePriceAndImage()
        {
            string msg;
            Assert.Equal(0, Add("cart1", "T1", 2, out msg));
            Assert.Equal(0, Add("cart1", "T2", 1, out msg));
            List<ShopCartProductOutData> list;
            Assert.Equal(0, ShopCart.GetShopcartProductList("cart1", out list, out msg));
            Assert.Equal(2, list.Count);
            Assert.Equal("T1", list[0].productId);
            Assert.Equal("茶", list[0].productName);
            Assert.Equal(2, list[0].productNum);
            Assert.Equal(1, list[0].selFlag);
            Assert.Equal("12.50", list[0].productPrice);
            Assert.Equal("/t1.png", list[0].imgUrl);
            Assert.Equal("3.00", list[1].productPrice);
        }
    }
}
