using UnityEngine;
/// <summary>
/// A cultivation technique; each month its chance to break through grows.
/// </summary>
public class 功法
{
    public int 品质;
    public int 类型;
    /// <summary>
    /// Percent.
    /// </summary>
    public int 当前突破概率;
    public int 每月增长突破概率;
    public long 战力加成;

    public 功法(int 品质, int 类型)
    {
        数据 d = 单例模式<数据>.单例;
        this.品质 = 品质;
        this.类型 = 类型;
        每月增长突破概率 = 10;
        战力加成 = 10 * d.品质倍率[品质];
    }

    /// <summary>
    /// With 当前突破概率 percent chance the technique breaks through and the player grows stronger.
    /// </summary>
    public void 突破()
    {
        if (Random.Range(0, 100) < 当前突破概率)
        {
            当前突破概率 = 0;
            单例模式<玩家>.单例.玩家角色.战力 += 战力加成;
        }
    }
}
