/// <summary>
/// 类别 0 a spirit stone, 1 a pill (four qualities), 2 a talisman.
/// </summary>
public class 消耗品
{
    public int 类别;
    public int 品质;
    public int 类型;
    public string 名称;
    public int 价值;
    public string 底图;
    public bool 发光;
    public string 发光图 = "发光";
    public string 图标;
    /// <summary>
    /// Pills only.
    /// </summary>
    public long 突破值;
    /// <summary>
    /// Spirit stones only: the cultivation gained each month, for 剩余持续时间 months.
    /// </summary>
    public long 每月增加修为;
    public int 剩余持续时间;

    public 消耗品(int 类别, int 品质, int 类型)
    {
        数据 d = 单例模式<数据>.单例;
        string[] 图标名称 = { "灵石", "丹药", "符箓" };
        this.类别 = 类别;
        this.品质 = 品质;
        this.类型 = 类型;
        名称 = d.品质名称[品质] + d.消耗品类型名称[类别][类型];
        价值 = 100 * d.品质倍率[品质];
        底图 = d.品质底图[品质];
        发光 = 品质 >= 3;
        图标 = 图标名称[类别];
        if (类别 == 0)
        {
            每月增加修为 = 10 * d.品质倍率[品质];
            剩余持续时间 = 12;
        }
        else if (类别 == 1)
        {
            突破值 = 10 * d.品质倍率[品质];
        }
    }
}
