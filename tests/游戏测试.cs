/*
 * Plays the game through clicks by path: each test gets a new scene, then checks the shown Text,
 * the player singleton and what slot 1 holds. The player and data singletons are static and carry
 * over between tests, so most tests begin from their own save through 开始. The later tests pin down
 * slot swapping, the health and lifespan limits, the last realm and the sums in the data tables.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the game through the example's scene and clicks, a test a job, then the rules they rest on.
/// </summary>
public class 游戏测试
{
    private readonly 场景 s = new 场景();
    private static 玩家 p => 单例模式<玩家>.单例;
    private static 数据 d => 单例模式<数据>.单例;

    public 游戏测试()
    {
        foreach (string k in new[] { "存档", "存档1", "存档2" }) PlayerPrefs.DeleteKey(k);
    }

    private string 文本(string 路径) => s.找路径(路径).GetComponent<Text>().text;
    private bool 显示(string 路径) => s.找路径(路径).activeInHierarchy;

    private void 点(params string[] 路径)
    {
        // Every click must report success, so a missing, hidden or disabled target fails the test
        // at that step.
        foreach (string x in 路径) Assert.Equal("", s.点击(x));
    }

    /// <summary>
    /// A save made by hand in slot 1, opened from the title.
    /// </summary>
    private void 开始(Action<玩家> 改)
    {
        单例模式<玩家>.单例 = new 玩家();
        // 改 edits a throwaway player; the game sees it only through the JSON in slot 1, which the
        // 存档1 click reads back as a new object, so later reads go through p.
        改(p);
        PlayerPrefs.SetString("存档1", JsonUtility.ToJson(p));
        点("存档1");
    }

    private static 材料 料(int 种类, int 品质, int 类型, int 数量)
    {
        // The JSON round trip gives a copy, so bag counts never touch the shared tables; herbs
        // exist only for qualities 0 to 3.
        材料 m = JsonUtility.FromJson<材料>(JsonUtility.ToJson((种类 == 0 ? d.矿石列表 : d.药草列表).Find(e => e.品质 == 品质 && e.类型 == 类型)));
        m.数量 = 数量;
        return m;
    }

    private int 数量(材料 m) => p.材料背包.Find(e => e.名称 == m.名称)?.数量 ?? 0;

    // ---- the jobs ----

    [Fact]
    public void 开始游戏_新游戏与存档()
    {
        点("存档2");
        Assert.Equal("存档2", PlayerPrefs.GetString("存档"));
        Assert.True(显示("游戏首页"));
        Assert.Equal("寿命：16/100", 文本("玩家寿命"));

        开始(x => x.黄金 = 777);
        Assert.Equal("黄金：777", 文本("玩家黄金"));
    }

    [Fact]
    public void 更新游戏首页场景_显示玩家数值()
    {
        // A quality-1 spirit stone gives 10 × 2 = 20 a month, and 120 against the first realm's
        // 100 is expected to enable the breakthrough button.
        开始(x => { x.当前修为 = 120; x.玩家角色.血量 = 40; x.玩家角色.灵石 = new 消耗品(0, 1, 0); x.所在地图 = 1; });
        Assert.Equal("炼气初期", 文本("当前境界"));
        Assert.Equal("+20/月", 文本("每日增加修为"));
        Assert.Equal("120/100", 文本("当前经验"));
        Assert.True(s.找路径("突破按钮").GetComponent<Button>().interactable);
        Assert.Equal("40/100", 文本("玩家血量"));
        Assert.Equal(40, s.找路径("玩家血量图").GetComponent<Slider>().value);
        Assert.Equal("落霞谷", 文本("所在地图文本"));
    }

    [Fact]
    public void 休息_过一月回血翻回卡牌并存档_翻牌时不行()
    {
        开始(x => { x.玩家角色.血量 = 50; x.卡池[3] = false; });
        Assert.False(s.找路径("卡池容器/3").GetComponent<Button>().interactable);
        点("休息");
        Assert.Equal(16 * 12 + 1, p.玩家角色._年龄);
        Assert.Equal(60, p.玩家角色.血量);
        Assert.True(s.找路径("卡池容器/3").GetComponent<Button>().interactable);
        Assert.Equal(16 * 12 + 1, JsonUtility.FromJson<玩家>(PlayerPrefs.GetString("存档1")).玩家角色._年龄);

        d.游戏首页脚本.休息按钮可点击 = false;
        点("休息");
        Assert.Equal("请等待卡牌翻转结束", 文本("提示文本"));
        Assert.Equal(16 * 12 + 1, p.玩家角色._年龄);
    }

    [Fact]
    public void 休息_寿元耗尽结束游戏()
    {
        // 寿元耗尽 compares with >, so an age equal to the lifespan still lives and one month of rest
        // ends the game.
        开始(x => { x.玩家角色._年龄 = x.玩家角色._寿命; x.黄金 = 5; });
        点("休息");
        Assert.False(显示("游戏首页"));
        Assert.Equal("寿元耗尽，身死道消", 文本("提示文本"));
        Assert.False(PlayerPrefs.HasKey("存档1"));
        Assert.Equal(0, p.黄金);
    }

    [Fact]
    public void 年龄增长_功法灵石年事已高与市场()
    {
        开始(x =>
        {
            // A quality-0 technique adds 10 × 1 combat power, taking 10 to 20.
            x.玩家角色.功法 = new 功法(0, 0) { 当前突破概率 = 90 };
            x.玩家角色.灵石 = new 消耗品(0, 0, 0) { 剩余持续时间 = 1 };
            // One month before the 20th year, so this rest crosses a year and the market is
            // expected to be rolled again.
            x.玩家角色._年龄 = 20 * 12 - 1;
        });
        var 市场 = p.市场武器列表;
        点("休息");
        Assert.Equal(0, p.玩家角色.功法.当前突破概率);
        Assert.Equal("战斗力：20", 文本("玩家战力"));
        Assert.Equal(10, p.当前修为);
        Assert.Null(p.玩家角色.灵石);
        Assert.NotSame(市场, p.市场武器列表);

        市场 = p.市场武器列表;
        p.玩家角色._年龄 = p.玩家角色._寿命;
        d.游戏首页脚本.年龄增长();
        Assert.True(显示("年事已高脚本"));
        Assert.Same(市场, p.市场武器列表);
    }

    [Fact]
    public void 切换冒险模式_黄红灰黑翻倍()
    {
        开始(x => { });
        点("冒险模式按钮");
        Assert.True(p.冒险模式);
        // Traced through 初始化抽卡概率 over indices 5, 2, 1, 0: 59 gives up 1, 15, 4 and 1 to reach 38,
        // while those four double to 2, 30, 8 and 2.
        Assert.Equal(new[] { 2, 8, 30, 15, 5, 2, 38 }, p.玩家抽卡.抽卡概率);
        Assert.Equal("黄红灰黑卡出现概率翻倍", 文本("提示文本"));
        点("冒险模式按钮");
        Assert.Equal(new[] { 1, 4, 15, 15, 5, 1, 59 }, p.玩家抽卡.抽卡概率);
    }

    [Fact]
    public void 点开抽卡概率面板_每行显示对应概率()
    {
        开始(x => { });
        点("抽卡概率");
        // The panel's rows do not follow the array's order: row 3 shows the 59 of index 6.
        Assert.StartsWith("抽中概率：1\n超多", 文本("抽卡概率文本容器/0/Text"));
        Assert.StartsWith("抽中概率：59\n少量", 文本("抽卡概率文本容器/3/Text"));
        Assert.StartsWith("抽中概率：15\n遭遇较弱", 文本("抽卡概率文本容器/4/Text"));
    }

    [Fact]
    public void 市场_每张地图每样十件()
    {
        for (int 地图 = 0; 地图 < 3; 地图++)
        {
            开始(x => x.所在地图 = 地图);
            foreach (System.Collections.IList l in new System.Collections.IList[] { p.市场武器列表, p.市场消耗品列表, p.市场材料列表, p.市场功法列表 })
            {
                Assert.Equal(10, l.Count);
                Assert.DoesNotContain(null, l.Cast<object>());
            }
        }
    }

    [Fact]
    public void 回首页_存档并关闭()
    {
        开始(x => { });
        点("看广告", "回首页");
        Assert.False(显示("游戏首页"));
        Assert.Equal(10000, JsonUtility.FromJson<玩家>(PlayerPrefs.GetString("存档1")).黄金);
    }

    [Fact]
    public void 看广告拿钱_加一万黄金()
    {
        开始(x => x.黄金 = 1);
        点("看广告");
        Assert.Equal("黄金：10001", 文本("玩家黄金"));
    }

    [Fact]
    public void 打开炼制面板_只列矿石按价值排()
    {
        // Value is 50 × 倍率 + type, so the quality-2 ore (201) lists before the quality-0 one (50);
        // the herb is not listed.
        开始(x => x.材料背包.AddRange(new[] { 料(0, 0, 0, 2), 料(1, 3, 0, 1), 料(0, 2, 1, 1) }));
        点("炼制", "炼制材料/0");
        Assert.Equal(2, s.找路径("炼制背包容器").transform.childCount);
        Assert.Equal("1", 文本("炼制背包容器/0/0/文本"));
        Assert.Equal("2", 文本("炼制背包容器/1/0/文本"));
    }

    [Fact]
    public void 切换炼制类型_列药草并退回槽中矿石()
    {
        材料 矿 = 料(0, 0, 0, 2);
        开始(x => x.材料背包.AddRange(new[] { 矿, 料(1, 3, 0, 1) }));
        // The ore in slot 0 goes back whole when the type switches, so the bag again holds 2.
        点("炼制", "炼制材料/0", "炼制背包容器/0/0", "武器", "炼制材料/1");
        Assert.Equal(2, 数量(矿));
        Assert.Equal(1, s.找路径("炼制背包容器").transform.childCount);
        Assert.Equal("药草", s.找路径("炼制背包容器/0/0/图标").GetComponent<Image>().sprite.name.Split('/').Last());
    }

    [Fact]
    public void 放入材料_四槽满才显示炼制按钮()
    {
        材料 矿 = 料(0, 1, 2, 5);
        开始(x => x.材料背包.Add(矿));
        点("炼制");
        for (int i = 0; i < 4; i++)
        {
            Assert.False(显示("炼制按钮"));
            点($"炼制材料/{i}", "炼制背包容器/0/0");
        }
        Assert.Equal("素材/物品/道具框绿色", s.找路径("炼制材料/0").GetComponent<Image>().sprite.name);
        Assert.Equal(1, 数量(矿));
        Assert.True(显示("炼制按钮"));
    }

    [Fact]
    public void 开始炼制_武器与丹药_材料数目准确()
    {
        // Each of these puts all 25 points on quality 1, so the weapon is 中品; a and b pull towards
        // types 2 and 3, 枪 or 锤, and each gives up two.
        材料 a = 料(0, 1, 2, 5), b = 料(0, 1, 3, 3), 草 = 料(1, 0, 4, 4);
        开始(x => x.材料背包.AddRange(new[] { a, b, 草 }));
        点("炼制");
        foreach (string 槽 in new[] { "0", "1" }) 点($"炼制材料/{槽}", "炼制背包容器/0/0");
        foreach (string 槽 in new[] { "2", "3" }) 点($"炼制材料/{槽}", "炼制背包容器/1/0");
        点("炼制按钮");
        Assert.Equal(3, 数量(a));
        Assert.Equal(1, 数量(b));
        武器 w = Assert.Single(p.武器背包);
        Assert.Contains(w.名称, new[] { "中品枪", "中品锤" });
        Assert.StartsWith($"<size=28>{w.名称}</size>", 文本("炼制结果面板/0/文本"));
        Assert.Contains(w.名称, PlayerPrefs.GetString("存档1"));

        点("再次炼制", "武器");
        for (int i = 0; i < 4; i++) 点($"炼制材料/{i}", "炼制背包容器/0/0");
        点("炼制按钮");
        // Four quality-0 type-4 herbs give a 下品破境丹, and the emptied entry leaves the bag.
        Assert.Equal(0, 数量(草));
        Assert.DoesNotContain(p.材料背包, e => e.名称 == 草.名称);
        Assert.Equal("下品破境丹", Assert.Single(p.消耗品背包).名称);
        Assert.Contains("下品破境丹", PlayerPrefs.GetString("存档1"));

        // A roll of 0 stays out of buckets with no weight: four 仙品玄玉 always give 仙品扇.
        p.材料背包.Add(料(0, 4, 4, 2000));
        点("再次炼制", "武器");
        // 500 crafts of four use up the 2000 exactly; Skip(1) passes over the 中品 weapon made
        // first.
        for (int n = 0; n < 500; n++)
        {
            for (int i = 0; i < 4; i++) 点($"炼制材料/{i}", "炼制背包容器/0/0");
            点("炼制按钮", "再次炼制");
        }
        Assert.All(p.武器背包.Skip(1), e => Assert.Equal("仙品扇", e.名称));
    }

    [Fact]
    public void 再次炼制方法_关结果面板清空槽()
    {
        开始(x => x.材料背包.Add(料(0, 0, 0, 8)));
        点("炼制");
        for (int i = 0; i < 4; i++) 点($"炼制材料/{i}", "炼制背包容器/0/0");
        点("炼制按钮", "再次炼制");
        Assert.False(显示("炼制结果面板"));
        Assert.False(显示("炼制按钮"));
        Assert.Equal("素材/物品/道具框灰色", s.找路径("炼制材料/0").GetComponent<Image>().sprite.name);
        点("炼制材料/0");
        Assert.Equal("4", 文本("炼制背包容器/0/0/文本"));
    }

    [Fact]
    public void 关闭面板_槽中材料回包()
    {
        材料 矿 = 料(0, 0, 0, 3);
        开始(x => x.材料背包.Add(矿));
        点("炼制", "炼制材料/0", "炼制背包容器/0/0", "炼制材料/1", "炼制背包容器/0/0", "关闭");
        Assert.False(显示("炼制面板"));
        Assert.Equal(3, 数量(矿));
    }

    // ---- the rules they rest on ----

    [Fact]
    public void 换槽_旧材料整个退回_炼制只取槽中各一()
    {
        材料 a = 料(0, 1, 0, 5), b = 料(0, 0, 1, 1), c = 料(0, 0, 2, 1), e = 料(0, 0, 3, 1);
        开始(x => x.材料背包.AddRange(new[] { a, b, c, e }));
        // Sorted by value a (100), e (53), c (52), b (51); putting e over a returns a whole, so a
        // stays 5 and e drops to 0.
        点("炼制", "炼制材料/0", "炼制背包容器/0/0", "炼制材料/0", "炼制背包容器/1/0");
        Assert.Equal(5, 数量(a));
        Assert.Equal(0, 数量(e));
        点("炼制材料/0", "炼制背包容器/2/0");
        Assert.Equal(1, 数量(e));
        点("炼制材料/1", "炼制背包容器/0/0", "炼制材料/2", "炼制背包容器/1/0", "炼制材料/3", "炼制背包容器/1/0", "炼制按钮");
        // Crafting takes one from each slot, so a, in one slot, goes from 5 to 4 and the single
        // ones are gone.
        Assert.Equal(4, 数量(a));
        Assert.Equal(new[] { a.名称 }, p.材料背包.Select(m => m.名称));
    }

    [Fact]
    public void 休息_回血封顶与寿元界限()
    {
        // 95 + 10 is capped at the maximum of 100, and the age reaches the lifespan exactly, which
        // is not yet past it.
        开始(x => { x.玩家角色.血量 = 95; x.玩家角色._年龄 = x.玩家角色._寿命 - 1; });
        点("休息");
        Assert.Equal(100, p.玩家角色.血量);
        Assert.True(显示("游戏首页"));
        Assert.False(p.玩家角色.寿元耗尽());
    }

    [Fact]
    public void 最高境界隐藏突破按钮()
    {
        开始(x => x.玩家角色.大境界 = 17);
        Assert.Equal("道祖初期", 文本("当前境界"));
        Assert.False(显示("突破按钮"));
    }

    [Fact]
    public void 数据表_每行合计为一_所指材料都在()
    {
        for (int 地图 = 0; 地图 < 3; 地图++)
        {
            // Compared to four decimals, since float sums such as 0.2 + 0.3 + 0.2 + 0.3 need not
            // be exactly 1.
            Assert.Equal(1, 行和(d.市场武器生成规则, 地图), 4);
            Assert.Equal(1, 行和(d.市场功法生成规则, 地图), 4);
            Assert.Equal(1, 行和(d.市场灵石生成规则, 地图) + 行和(d.市场丹药生成规则, 地图) + 行和(d.市场符箓生成规则, 地图), 4);
            Assert.Equal(1, 行和(d.市场矿石生成规则, 地图) + 行和(d.市场药草生成规则, 地图), 4);
            for (int k = 0; k < d.市场矿石品质.GetLength(1); k++)
                Assert.Contains(d.矿石列表, e => e.品质 == d.市场矿石品质[地图, k] && e.类型 == d.市场矿石类型[地图, k]);
            for (int k = 0; k < d.市场药草品质.GetLength(1); k++)
                Assert.Contains(d.药草列表, e => e.品质 == d.市场药草品质[地图, k] && e.类型 == d.市场药草类型[地图, k]);
        }
        Assert.All(d.材料列表, m => Assert.Equal(25, m.合成概率.Sum()));
        Assert.All(d.药草列表, m => Assert.Equal(0, m.合成概率[4]));
    }

    private static float 行和(float[,] 表, int 行) => Enumerable.Range(0, 表.GetLength(1)).Sum(k => 表[行, k]);
}
