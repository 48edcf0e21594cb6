using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The honor shop's goods come from honorshop.txt through ConfigManager, grouped by shop tab (type) in file order.
public class HonorShopTests
{
    [Fact]
    public void HonorShopGroupsGoodsOfTheTableByTab()
    {
        EngineLoop.Reset();
        string[][] rows = File.ReadAllLines(Path.Combine(EngineLoop.DataPath, "honorshop.txt"))
            .Skip(2).Where(l => l.Trim().Length > 0).Select(l => l.Split('#')).ToArray();
        foreach (var tab in rows.GroupBy(r => int.Parse(r[1])))
        {
            var goods = HonorShopManager.Instance.GetGoddsList(tab.Key);
            Assert.Equal(tab.Select(r => r[2]), goods.Select(g => g.Name));
            Assert.Equal(tab.Select(r => float.Parse(r[5])), goods.Select(g => g.OriginalPrice));
            Assert.Equal(Enumerable.Range(1, tab.Count()), goods.Select(g => g.SortID));
        }
    }
}
