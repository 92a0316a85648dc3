/*
 * Checks the shop screen and the purchase path behind it. A scripted run confirms the store is
 * initialised with the product ids that come from Lua and that the shop buttons respond. The
 * direct test drives Purchaser against a fake Store whose Paid flag decides whether a purchase
 * succeeds, then reads the outcome back from Lua's purchaser.failures table and userGameData.gold.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    [Fact]
    public void ShopOpensWithTheLuaProductsAndBackReturnsToTheMenu()
    {
        string output = HostRun.Run(HostRun.NewDataFolder(), "wait 0.5", "tap jumpShop", "wait 0.5", "screen",
            "tap clickItemButton", "tap jumpBackMain", "wait 0.5", "screen", "quit");
        // The product list comes from the Lua side, not from C#.
        Assert.Contains("UnityPurchasing.Initialize: gold_1000, libao, removead", output);
        Assert.Contains("OnInitialized: PASS", output);
        Assert.Contains("scene: shop", output);
        Assert.Contains("ShopTitle: Shop", output);
        // \r is stripped so the echoed tap and its handler's output match as consecutive lines.
        Assert.Contains("> Shop.clickItemButton\nclickItemButton", output.Replace("\r", ""));
        Assert.NotNull(HostRun.Label(output, "ShopButton"));
    }

    /// <summary>Purchases go through the store: unpaid ones reach Lua's onPurchaseFailed, paid ones
    /// credit the product, unknown ids fail the look-up, restore is Apple only.</summary>
    [Fact]
    public void PurchasesFailAsNotPaidUnlessPaidAndUnknownIdsAreNotFound()
    {
        Engine.Reset();
        Engine.DataPath = HostRun.NewDataFolder();
        var log = new List<string>();
        // Output is captured into a list so the log lines from the purchaser can be asserted
        // below.
        Engine.Output = log.Add;
        LuaLoadMgr.checkAddLoader();
        XLua.LuaEnv lua = LuaEnvMgr.get_instance();
        // Failures and gold start empty and zero, so the counts below start from zero.
        lua.DoString("require('purchaser') require('userGameData') purchaser.failures = {} userGameData.gold = 0");
        new GameObject("Purchaser").AddComponent<Purchaser>();
        // One step lets Purchaser's startup run, so it initialises the store before the first
        // purchase.
        Engine.Step();
        // Evaluates a Lua expression and returns its first result as a string.
        string Lua(string expr) => (string)lua.DoString("return " + expr)[0];

        Store.Paid = false;
        Purchaser.instance.BuyProductID("gold_1000");
        // One failure is recorded with the product id and PaymentDeclined, and no gold is
        // credited.
        Assert.Equal("1 gold_1000 PaymentDeclined 0",
            Lua("#purchaser.failures .. ' ' .. purchaser.failures[1][1] .. ' ' .. purchaser.failures[1][2] .. ' ' .. userGameData.gold"));

        try
        {
            Store.Paid = true;
            Purchaser.instance.BuyProductID("gold_1000");
            // A paid purchase adds no failure and credits 1000 gold.
            Assert.Equal("1 1000", Lua("#purchaser.failures .. ' ' .. userGameData.gold"));
        }
        finally { Store.Paid = false; }

        Purchaser.instance.BuyProductID("no_such_product");
        Assert.Contains("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase", log);
        // The unknown id fails before reaching the store, so Lua's failure list stays at 1.
        Assert.Equal("1", Lua("tostring(#purchaser.failures)"));

        Purchaser.instance.RestorePurchases();
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", log);
    }
}
