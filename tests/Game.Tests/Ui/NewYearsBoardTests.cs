using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The New Year dice board: the server's map becomes the grid list of NewYearsMag, and each grid item
// shows its goods by the item's own format (count before name, "X" for items, random events hide nothing).
public class NewYearsBoardTests
{
    static NewYearsItem MakeItem()
    {
        GameObject go = new GameObject("grid");
        go.AddComponent<Image>();
        Scenes.Child(go, "IconImage").AddComponent<Image>();
        Scenes.Child(go, "NameText").AddComponent<Text>();
        return go.AddComponent<NewYearsItem>();
    }

    [Fact]
    public void ServerMapGridsShowTheirGoods()
    {
        EngineLoop.Reset();
        var map = new pvp.FlightGameMap();
        map.grad_list.Add(new pvp.FlightGameMapGrad { grad_id = 1, grad_type = 2, goods_type = (int)GameDefine.EN_ObjectType.ObjectGold, goods_id = 0, goods_num = 500, goods_name = "gold" });
        map.grad_list.Add(new pvp.FlightGameMapGrad { grad_id = 2, grad_type = 1, goods_type = (int)GameDefine.EN_ObjectType.ObjectItem, goods_id = 8037, goods_num = 3, goods_name = "lantern" });
        map.grad_list.Add(new pvp.FlightGameMapGrad { grad_id = 3, grad_type = 3, event_type = 2 });
        NewYearsMag.Internals.ShowNewYearsTurnTable(map);
        var infos = NewYearsMag.Internals.ShowServerNewYearsTurn();
        Assert.Equal(new[] { 1, 2, 3 }, infos.Select(i => i.m_gridid));

        var items = infos.Select(info => { var it = MakeItem(); it.zAwake(info); return it; }).ToArray();
        Assert.Equal("500gold", items[0].transform.Find("NameText").GetComponent<Text>().text);
        Assert.Equal(NewYearsMag.E_PrizeType.EnmSorePrizeType, items[0].GetPrizeType());
        Assert.Equal("3Xlantern", items[1].transform.Find("NameText").GetComponent<Text>().text);
        Assert.Equal(NewYearsMag.E_PrizeType.EnmDrawPrizeType, items[1].GetPrizeType());
        Assert.Equal(NewYearsMag.E_PrizeType.EnmRandomEvent, items[2].GetPrizeType());
        Assert.Equal(2, (int)items[2].GetEventType());
        Assert.Equal(17, items[2].transform.Find("NameText").GetComponent<Text>().fontSize);
    }
}
