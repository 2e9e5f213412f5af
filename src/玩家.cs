using System;
using System.Collections.Generic;
/// <summary>
/// The player's whole state: what a save holds.
/// </summary>
[Serializable]
public class 玩家
{
    public 角色 玩家角色 = new 角色();
    public long 当前修为;
    public long 黄金;
    public bool 冒险模式;
    public int 所在地图;
    public string 所在地图名称 => 单例模式<数据>.单例.地图名称[所在地图];
    /// <summary>
    /// A month's ten cards; true while a card can still be drawn.
    /// </summary>
    public bool[] 卡池 = { true, true, true, true, true, true, true, true, true, true };
    public 抽卡 玩家抽卡;
    public 突破 突破相关;
    public List<材料> 材料背包 = new List<材料>();
    public List<武器> 武器背包 = new List<武器>();
    public List<消耗品> 消耗品背包 = new List<消耗品>();
    public List<武器> 市场武器列表;
    public List<消耗品> 市场消耗品列表;
    public List<材料> 市场材料列表;
    public List<功法> 市场功法列表;

    /// <summary>
    /// Adds n to the bag's entry of the same name, or puts m into the bag with n of it.
    /// </summary>
    public void 材料入包(材料 m, int n)
    {
        材料 已有 = 材料背包.Find(e => e.名称 == m.名称);
        if (已有 != null)
        {
            已有.数量 += n;
        }
        else
        {
            m.数量 = n;
            材料背包.Add(m);
        }
    }
}
