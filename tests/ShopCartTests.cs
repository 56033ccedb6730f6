/*
 * Tests ShopCart's static cart operations against B2C_PRODUCT and B2C_SHOPCART. Each operation
 * returns 0 on success and reports failures through its message. The constructor seeds products T1
 * and T2 and empties every cart whose user starts with "cart", so each test uses its own cart user
 * and starts empty.
 */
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

        /// <summary>
        /// selFlag defaults to 1, so an added item is selected unless a test passes 0.
        /// </summary>
        static ShopCartProductData Item(string id, int num, int selFlag = 1)
        {
            return new ShopCartProductData() { productId = id, productNum = num, selFlag = selFlag };
        }

        static int Add(string user, string id, int num, out string msg)
        {
            return ShopCart.AddProductToShopCart(user, Item(id, num), out msg);
        }

        [Fact]
        public void AddedItemsAreListedWithNamePriceAndImage()
        {
            string msg;
            Assert.Equal(0, Add("cart1", "T1", 2, out msg));
            Assert.Equal(0, Add("cart1", "T2", 1, out msg));
            List<ShopCartProductOutData> list;
            Assert.Equal(0, ShopCart.GetShopcartProductList("cart1", out list, out msg));
            // Listing joins cart rows with B2C_PRODUCT for name, price and image, and T1 comes
            // first. Prices come back as text with two decimals: 12.5 becomes "12.50".
            Assert.Equal(2, list.Count);
            Assert.Equal("T1", list[0].productId);
            Assert.Equal("茶", list[0].productName);
            Assert.Equal(2, list[0].productNum);
            Assert.Equal(1, list[0].selFlag);
            Assert.Equal("12.50", list[0].productPrice);
            Assert.Equal("/t1.png", list[0].imgUrl);
            Assert.Equal("3.00", list[1].productPrice);
        }
    
        [Fact]
        public void AddTwiceSumsChangeSetsRemoveTakesOut()
        {
            string msg;
            List<ShopCartProductOutData> list;
            Add("cart2", "T1", 2, out msg);
            // Adding a product that is already in the cart adds to its count, so 2 + 3 gives 5.
            Add("cart2", "T1", 3, out msg);
            Add("cart2", "T2", 1, out msg);
            ShopCart.GetShopcartProductList("cart2", out list, out msg);
            Assert.Equal(5, list[0].productNum);
            // Modify replaces the count and the selection flag rather than adding to them: T1 ends
            // at 7 with selFlag 0.
            Assert.Equal(0, ShopCart.ModyfiyProductToShopCart("cart2", Item("T1", 7, 0), out msg));
            Assert.Equal(0, ShopCart.DeleteProductFromShopCart("cart2", Item("T2", 0), out msg));
            ShopCart.GetShopcartProductList("cart2", out list, out msg);
            Assert.Single(list);
            Assert.Equal(7, list[0].productNum);
            Assert.Equal(0, list[0].selFlag);
        }

        [Fact]
        public void ItemsNotInTheCartCannotBeChangedOrRemoved()
        {
            string msg;
            Add("cart3", "T1", 1, out msg);
            // Changing a product that is not in the cart fails, and the message names the product.
            Assert.NotEqual(0, ShopCart.ModyfiyProductToShopCart("cart3", Item("T2", 4), out msg));
            Assert.Contains("T2", msg);
            msg = "";
            // cart4 was never filled, so the delete fails and the message names T1.
            Assert.NotEqual(0, ShopCart.DeleteProductFromShopCart("cart4", Item("T1", 1), out msg));
            Assert.Contains("T1", msg);
        }

        [Fact]
        public void FailingListGivesMinusOneNoListAndTheMessage()
        {
            // Renaming the table makes the list query fail. The finally block restores it so later
            // tests still find the table.
            Db.Exec("alter table B2C_PRODUCT rename to B2C_PRODUCT_AWAY");
            try
            {
                string msg;
                List<ShopCartProductOutData> list;
                Assert.Equal(-1, ShopCart.GetShopcartProductList("cart1", out list, out msg));
                Assert.Null(list);
                // The comparison is lowercased so the check does not depend on the case in which
                // the database spells the table name.
                Assert.Contains("b2c_product", msg.ToLower());
            }
            finally
            {
                Db.Exec("alter table B2C_PRODUCT_AWAY rename to B2C_PRODUCT");
            }
        }
    }
}
