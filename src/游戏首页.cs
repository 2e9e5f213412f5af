/*
 * Runs the main game screen. It copies the player singleton's realm, cultivation, stats, age and
 * gold into UI widgets, advances the age one step per rest, and restocks the market from weighted
 * tables in the data singleton. 更新游戏首页场景 has to run before the other refresh methods, because it
 * creates the draw object and the breakthrough object that 更新玩家修为, 初始化卡池 and 切换冒险模式 read. 休息 runs
 * 年龄增长, then either ends the game or resets the card pool, restores 10% and saves. The four 根据地图生成
 * methods each pick a weighted column from a table row indexed by the map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class 游戏首页 : MonoBehaviour
{
    [SerializeField]
    private Text 当前境界;
    [SerializeField]
    private Text 每日增加修为;
    [SerializeField]
    private Text 当前经验;
    [SerializeField]
    private Button 突破按钮;
    [SerializeField]
    private Slider 修为条;
    [SerializeField]
    private Text 玩家名称;
    [SerializeField]
    private Text 玩家战力;
    [SerializeField]
    private Text 玩家速度;
    [SerializeField]
    private Text 玩家血量;
    [SerializeField]
    private Text 玩家灵力;
    [SerializeField]
    private Text 玩家寿命;
    [SerializeField]
    private Text 玩家黄金;
    [SerializeField]
    private Slider 玩家血量图;
    [SerializeField]
    private Slider 玩家灵力图;
    [SerializeField]
    private Text 所在地图文本;
    [SerializeField]
    private Transform 卡池容器;

    [SerializeField]
    private Text 冒险模式文本;
    [SerializeField]
    private Toggle 冒险模式按钮;

    [SerializeField]
    private Transform 抽卡概率文本容器;

    [SerializeField]
    private 物品详情 物品详情;
    [SerializeField]
    private 战斗面板 战斗;
    [SerializeField]
    private 年事已高 年事已高脚本;

    /// <summary>
    /// Checked by 休息. This class never sets it, so resting is refused with a wait prompt until
    /// other code sets it to true.
    /// </summary>
    public bool 休息按钮可点击 = false;
    private void Start()
    {

        // Registers this screen and its serialized panels on the data singleton so other scripts
        // can reach them through it.
        单例模式<数据>.单例.游戏首页脚本 = this;

        单例模式<数据>.单例.物品详情脚本 = 物品详情;
        单例模式<数据>.单例.战斗脚本 = 战斗;
    }
    public void 更新游戏首页场景()
    {
        gameObject.SetActive(true);

        // Each time the screen opens, a new draw object replaces the old one, and a breakthrough
        // object is built from the table row for the current major realm. The refresh calls below
        // read both, so they must follow.
        单例模式<玩家>.单例.玩家抽卡 = new 抽卡();
        单例模式<玩家>.单例.突破相关 = new 突破(单例模式<数据>.单例.突破相关列表[单例模式<玩家>.单例.玩家角色.大境界]);
        单例模式<玩家>.单例.玩家抽卡.初始化抽卡概率();
        更新玩家面板();
        更新玩家修为();
        更新市场商品();
        初始化卡池();

    }
    public void 更新玩家修为()
    {
        角色 c = 单例模式<玩家>.单例.玩家角色;
        当前境界.text = $"{c.大境界名称}{c.小境界名称}";
        if (单例模式<玩家>.单例.玩家角色.灵石 != null)
        {
            每日增加修为.text = $"+{c.灵石.每月增加修为}/月";
        }
        else
        {
            每日增加修为.text = string.Format("+{0}/月", 0);
        }

        当前经验.text = $"{单例模式<玩家>.单例.当前修为}/{单例模式<玩家>.单例.突破相关.突破所需修为}";

        // At major realm 17 the button is hidden. Below that it is clickable only once current
        // cultivation reaches the requirement: 90/100 leaves it disabled, while 100/100 enables
        // it.
        突破按钮.gameObject.SetActive(c.大境界 != 17);
        突破按钮.interactable = 单例模式<玩家>.单例.当前修为 >= 单例模式<玩家>.单例.突破相关.突破所需修为;
        修为条.minValue = 0;
        修为条.maxValue = 单例模式<玩家>.单例.突破相关.突破所需修为;
        修为条.value = 单例模式<玩家>.单例.当前修为;
    }
    //更新玩家面板
    public void 更新玩家面板()
    {
        角色 play = 单例模式<玩家>.单例.玩家角色;
        玩家名称.text = $"姓名：{play.名称}({play.大境界名称})";
        玩家战力.text = $"战斗力：{play.战力}";
        玩家速度.text = $"速度：{play.速度}";
        玩家血量.text = $"{play.血量}/{play.血量上限}";
        玩家灵力.text = $"{play.灵力}/{play.灵力上限}";
        更新年龄UI();
        更新黄金();
        
        冒险模式按钮.isOn = 单例模式<玩家>.单例.冒险模式;
        
        所在地图文本.text = 单例模式<玩家>.单例.所在地图名称;

        玩家血量图.minValue = 0;
        玩家灵力图.minValue = 0;
        玩家血量图.maxValue = play.血量上限;
        玩家灵力图.maxValue = play.灵力上限;
        玩家血量图.value = play.血量;
        玩家灵力图.value = play.灵力;
    }

    public void 年龄增长(int t = 1)
    {
        // With a technique, its breakthrough chance grows by its per-step amount before 突破 is
        // tried, so the chance builds up across rests.
        单例模式<玩家>.单例.玩家角色._年龄 += t;
        if (单例模式<玩家>.单例.玩家角色.功法 != null)
        {
            单例模式<玩家>.单例.玩家角色.功法.当前突破概率 += 单例模式<玩家>.单例.玩家角色.功法.每月增长突破概率;
            单例模式<玩家>.单例.玩家角色.功法.突破();
            更新玩家面板();
        }

        // A spirit stone adds its per-step cultivation and loses one step of duration. At 0 it is
        // cleared, so a stone with duration 1 gives one more gain and is then removed.
        if (单例模式<玩家>.单例.玩家角色.灵石 != null)
        {
            单例模式<玩家>.单例.当前修为 += 单例模式<玩家>.单例.玩家角色.灵石.每月增加修为;
            更新玩家修为();
            单例模式<数据>.单例.首页脚本.提示($"通过灵石获得修为{单例模式<玩家>.单例.玩家角色.灵石.每月增加修为}");
            单例模式<玩家>.单例.玩家角色.灵石.剩余持续时间--;
            if (单例模式<玩家>.单例.玩家角色.灵石.剩余持续时间 <= 0)
            {
                单例模式<玩家>.单例.玩家角色.灵石 = null;
            }
        }

        // An age past the lifespan opens the old-age panel and skips the restock. Otherwise the
        // market restocks when the age lands on a multiple of 12, or when t is 12 or more, since a
        // jump that large could step past the multiple.
        if (单例模式<玩家>.单例.玩家角色._年龄 > 单例模式<玩家>.单例.玩家角色._寿命)
        {
            年事已高脚本.打开面板();
        }
        else
        {
            if (单例模式<玩家>.单例.玩家角色._年龄 % 12 == 0 || t >= 12)
            {
                更新市场商品();
            }
        }

        更新年龄UI();
    }

    public void 更新黄金()
    {
        玩家黄金.text = $"黄金：{单例模式<玩家>.单例.黄金}";
    }
    public void 更新年龄UI()
    {
        玩家寿命.text = $"寿命：{单例模式<玩家>.单例.玩家角色.年龄}/{单例模式<玩家>.单例.玩家角色.寿命}";
    }

    public void 休息()
    {
        if (休息按钮可点击)
        {
            年龄增长();
            // A used-up lifespan goes straight to 游戏结束, which deletes the save, so no recovery or
            // save follows.
            if (单例模式<玩家>.单例.玩家角色.寿元耗尽())
            {
                游戏结束(0);
            }
            else
            {
                int z;
                // All ten pool flags are set back to true before the cards are reset. 初始化卡池 reads
                // 卡池 by child index, so 卡池 needs an entry for each child of 卡池容器.
                for (z = 0; z < 10; z++)
                {
                    单例模式<玩家>.单例.卡池[z] = true;
                }

                初始化卡池();

                // Recovery is 10% of the maximum, floored, then clamped to the missing amount so
                // it never overshoots. With a maximum of 250 and 240 current, floor(25) is clamped
                // to 0..10, giving 10.
                long l血量 = (long)Mathf.Clamp(Mathf.FloorToInt(单例模式<玩家>.单例.玩家角色.血量上限 * 0.1f), 0, (单例模式<玩家>.单例.玩家角色.血量上限 - 单例模式<玩家>.单例.玩家角色.血量));
                long l灵力 = (long)Mathf.Clamp(Mathf.FloorToInt(单例模式<玩家>.单例.玩家角色.灵力上限 * 0.1f), 0, (单例模式<玩家>.单例.玩家角色.灵力上限 - 单例模式<玩家>.单例.玩家角色.灵力));
                单例模式<玩家>.单例.玩家角色.血量 += l血量;
                单例模式<玩家>.单例.玩家角色.灵力 += l灵力;
                单例模式<数据>.单例.首页脚本.提示($"你的血量和灵力有所恢复");

                // The save slot name is itself stored in PlayerPrefs under 存档, and the save is
                // written under that name.
                存档类.存档(PlayerPrefs.GetString("存档"));
            }
            更新玩家面板();
        }
        else
        {
            单例模式<数据>.单例.首页脚本.提示($"请等待卡牌翻转结束");
        }

    }
    public void 初始化卡池()
    {
        // Each card under the container is reset with the flag at its own index in 卡池. After that,
        // drawing is enabled again.
        int l = 卡池容器.childCount;
        int i;
        for(i =0;i<l;i++)
        {
            卡池容器.GetChild(i).GetComponent<卡片>().回到初始状态(单例模式<玩家>.单例.卡池[i]);
        }
        单例模式<玩家>.单例.玩家抽卡.可抽卡 = true;
    }

    //游戏结束
    public void 游戏结束(int t)
    {
        // t selects the message, and 休息 passes 0, the only entry.
        string[] 原因 = { "寿元耗尽，身死道消" };
        // Deleting the key named by 存档 removes the save. Replacing the player singleton with a new
        // 玩家 means nothing from this run carries over.
        PlayerPrefs.DeleteKey(PlayerPrefs.GetString("存档"));
        PlayerPrefs.Save();
        单例模式<玩家>.单例 = new 玩家();
        gameObject.SetActive(false);
        单例模式<数据>.单例.首页脚本.提示(原因[t]);
    }
    //冒险模式
    public void 切换冒险模式()
    {
        单例模式<玩家>.单例.冒险模式 = 冒险模式按钮.isOn;
        // The flag is written before the probabilities are rebuilt, so the rebuild sees the new
        // mode if it depends on it.
        单例模式<玩家>.单例.玩家抽卡.初始化抽卡概率();
        if (冒险模式按钮.isOn)
        {
            单例模式<数据>.单例.首页脚本.提示($"黄红灰黑卡出现概率翻倍");
        }
        else
        {
            单例模式<数据>.单例.首页脚本.提示($"黄红灰黑卡恢复原概率");
        }
    }

    public void 点开抽卡概率面板()
    {
        string[] 说明 = { "抽中概率：@\n超多灵石，修为，矿石，药草，极品以下。",
            "抽中概率：@\n大量灵石，修为，矿石，药草，上品以下。",
            "抽中概率：@（保底10中1）\n较多灵石，修为，矿石，药草，中品以下。",
            "抽中概率：@\n少量灵石，修为，矿石，药草，下品以下。",
            "抽中概率：@\n遭遇较弱的敌人。",
            "抽中概率：@\n遭遇较强的敌人。",
            "抽中概率：@\n遭遇恐怖的敌人。" };
        // Panel row i shows 抽卡概率 at 概率下标[i], so row 0 reads index 5 and row 4 reads index 2. The
        // container needs at least seven children, each with a child named Text, and "@" is
        // replaced by the value.
        int[] 概率下标 = { 5, 4, 3, 6, 2, 1, 0 };

        int i;
        for (i = 0; i < 说明.Length; i++)
        {
            抽卡概率文本容器.GetChild(i).Find("Text").GetComponent<Text>().text = 说明[i].Replace("@", 单例模式<玩家>.单例.玩家抽卡.抽卡概率[概率下标[i]] + "");
        }
    }

    /// <summary>
    /// 用户定期市场更新
    /// </summary>
    private void 更新市场商品()
    {
        //先根据地图决定选项品质

        int i;
        // The four market lists are replaced, not appended to, and each gets ten items rolled for
        // the current map index.
        int l;
        l = 单例模式<玩家>.单例.所在地图;
        单例模式<玩家>.单例.市场武器列表 = new List<武器>();
        单例模式<玩家>.单例.市场消耗品列表 = new List<消耗品>();
        单例模式<玩家>.单例.市场材料列表 = new List<材料>();
        单例模式<玩家>.单例.市场功法列表 = new List<功法>();
        for (i = 0; i < 10; i++)
        {
            单例模式<玩家>.单例.市场武器列表.Add(根据地图生成武器(l));
            单例模式<玩家>.单例.市场消耗品列表.Add(根据地图生成消耗品(l));
            单例模式<玩家>.单例.市场材料列表.Add(根据地图生成材料(l));
            单例模式<玩家>.单例.市场功法列表.Add(根据地图生成功法(l));
        }
    }
    public 武器 根据地图生成武器(int 地图)
    {
        // p in [0,1] is compared with a running sum of the map's row weights, and the first column
        // whose sum reaches p sets quality and type. With weights 0.5, 0.3, 0.2 and p = 0.65, the
        // sum goes 0.5 then 0.8, so column 1 wins. A row that sums below p falls through to (0,0).
        float p = UnityEngine.Random.Range(0f, 1f);
        float pt = 0;
        for (int k = 0; k < 单例模式<数据>.单例.市场武器生成规则.GetLength(1); k++)
        {
            pt += 单例模式<数据>.单例.市场武器生成规则[地图, k];
            if (p <= pt)
            {
                int c = 单例模式<数据>.单例.市场武器品质[地图, k];
                int b = 单例模式<数据>.单例.市场武器类型[地图, k];
                return new 武器(c, b);
            }
        }
        return new 武器(0, 0);
    }
    public 功法 根据地图生成功法(int 地图)
    {
        float p = UnityEngine.Random.Range(0f, 1f);
        float pt = 0;
        for (int k = 0; k < 单例模式<数据>.单例.市场功法生成规则.GetLength(1); k++)
        {
            pt += 单例模式<数据>.单例.市场功法生成规则[地图, k];
            if (p <= pt)
            {
                int c = 单例模式<数据>.单例.市场功法品质[地图, k];
                int b = 单例模式<数据>.单例.市场功法类型[地图, k];
                return new 功法(c, b);
            }
        }
        return new 功法(0, 0);
    }
    public 消耗品 根据地图生成消耗品(int 地图)
    {
        float p = UnityEngine.Random.Range(0f, 1f);
        float pt = 0;
        int l;
        int l2;
        int l3;
        // One p and one running sum span three tables in turn: stones, then pills, then talismans.
        // The first constructor argument 0, 1 or 2 records which table won. If the stone row
        // totals 0.4 and p is 0.55, the search carries on into the pill row with pt already at
        // 0.4.
        for (int k = 0; k < 单例模式<数据>.单例.市场灵石生成规则.GetLength(1); k++)
        {
            pt += 单例模式<数据>.单例.市场灵石生成规则[地图, k];
            if (p <= pt)
            {
                l = 单例模式<数据>.单例.市场灵石品质[地图, k];
                l2 = 单例模式<数据>.单例.市场灵石类型[地图, k];
                return new 消耗品(0, l, l2);
            }
        }
        for (int k = 0; k < 单例模式<数据>.单例.市场丹药生成规则.GetLength(1); k++)
        {
            pt += 单例模式<数据>.单例.市场丹药生成规则[地图, k];
            if (p <= pt)
            {
                l = 单例模式<数据>.单例.市场丹药品质[地图, k];
                l3 = 单例模式<数据>.单例.市场丹药类型[地图, k];
                return new 消耗品(1, l, l3);
            }
        }
        for (int k = 0; k < 单例模式<数据>.单例.市场符箓生成规则.GetLength(1); k++)
        {
            pt += 单例模式<数据>.单例.市场符箓生成规则[地图, k];
            if (p <= pt)
            {
                l = 单例模式<数据>.单例.市场符箓品质[地图, k];
                l3 = 单例模式<数据>.单例.市场符箓类型[地图, k];
                return new 消耗品(2, l, l3);
            }
        }

        // Integer Random.Range excludes its upper bound, so the fallback kind is 0, 1 or 2, each
        // made at quality and type 0.
        int 随机值 = UnityEngine.Random.Range(0, 3);
        return new 消耗品(随机值, 0, 0);
    }
    public 材料 根据地图生成材料(int 地图)
    {
        float p = UnityEngine.Random.Range(0f, 1f);
        float pt = 0;
        int l;
        int l2;
        for (int k = 0; k < 单例模式<数据>.单例.市场矿石生成规则.GetLength(1); k++)
        {
            pt += 单例模式<数据>.单例.市场矿石生成规则[地图, k];
            if (p <= pt)
            {
                l = 单例模式<数据>.单例.市场矿石品质[地图, k];
                l2 = 单例模式<数据>.单例.市场矿石类型[地图, k];
                // Returns the matching catalogue entry itself, or null if no entry has that
                // quality and type.
                return 单例模式<数据>.单例.矿石列表.Find((材料 e) =>
                {
                    return e.品质 == l && e.类型 == l2;
                });
            }
        }
        for (int k = 0; k < 单例模式<数据>.单例.市场药草生成规则.GetLength(1); k++)
        {
            pt += 单例模式<数据>.单例.市场药草生成规则[地图, k];
            if (p <= pt)
            {
                l = 单例模式<数据>.单例.市场药草品质[地图, k];
                l2 = 单例模式<数据>.单例.市场药草类型[地图, k];
                return 单例模式<数据>.单例.药草列表.Find((材料 e) =>
                {
                    return e.品质 == l && e.类型 == l2;
                });
            }
        }
        // If p passed both the ore and herb rows, a uniform pick from the whole material catalogue
        // is returned.
        return 单例模式<数据>.单例.材料列表[UnityEngine.Random.Range(0, 单例模式<数据>.单例.材料列表.Count)];
    }

    public void 回首页()
    {
        // Saves before hiding, so leaving the screen keeps the current state.
        存档类.存档(PlayerPrefs.GetString("存档"));
        gameObject.SetActive(false);
    }

    public void 看广告拿钱()
    {

        // Adds a fixed 10000 gold and refreshes only the gold label.
        单例模式<玩家>.单例.黄金 += 10000;
        更新黄金();
    }
}
