/*
 * Seeds two products and empties the demo user's cart, then adds, changes and lists cart lines
 * through ShopCart and prints each line. Finally it looks up system 420 through a BFAPPMananger
 * built by BaseClass.GetManager. The seeding and clearing come first, so each run starts from the
 * same two products and an empty cart.
 */
using System;
using System.Collections.Generic;
using BrireTo.Order.Manager;
using BrireTo.Order.Manager.Manager_Base;

// The caller's part: a shop cart filled, changed and listed through ShopCart, and one manager lookup.
class Program
{
    static void Main()
    {
        DataProvider.IDataProvider shop = BaseClass.GetDataprovider(DbConnection.BFB2C);
        // Deleting P1 and P2 first lets the inserts below run again on a rerun without adding
        // second copies.
        shop.ExecuteNonQuery("delete from B2C_PRODUCT where PRODUCTID in ('P1','P2')", null);
        shop.ExecuteNonQuery("insert into B2C_PRODUCT (PRODUCTID,PRODUCTNAME,PRICE,IMGURL) values (@ID,@NAME,@PRICE,@IMG)",
            new Dictionary<string, object>() { { "ID", "P1" }, { "NAME", "Tea" }, { "PRICE", 12.5m }, { "IMG", "/img/tea.png" } });
        shop.ExecuteNonQuery("insert into B2C_PRODUCT (PRODUCTID,PRODUCTNAME,PRICE,IMGURL) values (@ID,@NAME,@PRICE,@IMG)",
            new Dictionary<string, object>() { { "ID", "P2" }, { "NAME", "Cup" }, { "PRICE", 3m }, { "IMG", "/img/cup.png" } });
        // Clearing the demo cart makes the printed list depend only on the three cart calls that
        // follow.
        shop.ExecuteNonQuery("delete from B2C_SHOPCART where USERID='demo'", null);

        string msg;
        ShopCart.AddProductToShopCart("demo", new ShopCartProductData() { productId = "P1", productNum = 2, selFlag = 1 }, out msg);
        ShopCart.AddProductToShopCart("demo", new ShopCartProductData() { productId = "P2", productNum = 1, selFlag = 1 }, out msg);
        // Changes the P2 line added just above, so its new count and selFlag 0 decide what the
        // listing prints for P2.
        ShopCart.ModyfiyProductToShopCart("demo", new ShopCartProductData() { productId = "P2", productNum = 4, selFlag = 0 }, out msg);

        List<ShopCartProductOutData> cart;
        // msg is overwritten by this call, and both code and msg go into the heading.
        int code = ShopCart.GetShopcartProductList("demo", out cart, out msg);
        Console.WriteLine("cart of demo (code " + code + msg + "):");
        foreach (ShopCartProductOutData item in cart)
        {
            // A non-zero selFlag prints as selected.
            Console.WriteLine("  " + item.productId + " " + item.productName + " x" + item.productNum + " at " + item.productPrice
                + (item.selFlag != 0 ? " selected " : " ") + item.imgUrl);
        }

        // GetManager returns an object that must be cast to the type it was asked for; here it
        // gets the BFAPP provider.
        BFAPPMananger app = (BFAPPMananger)BaseClass.GetManager(typeof(BFAPPMananger), BaseClass.GetDataprovider(DbConnection.BFAPP));
        // The MC field of the system row is printed as its database user.
        Console.WriteLine("system 420 uses database user " + app.GetSysteminfo("420").MC);
    }
}
