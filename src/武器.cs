/// <summary>
/// A weapon, made whole from its quality and type.
/// </summary>
public class 武器
{
    public int 品质;
    public int 类型;
    public string 名称;
    public int 伤害加成;
    public int 耐久度;
    public int 耐久度上限;
    public int 韧性;
    public int 价值;
    public string 底图;
    public bool 发光;
    public string 发光图 = "发光";
    public string 图标 = "武器";

    public 武器(int 品质, int 类型)
    {
        数据 d = 单例模式<数据>.单例;
        this.品质 = 品质;
        this.类型 = 类型;
        名称 = d.品质名称[品质] + d.武器类型名称[类型];
        // Every stat scales with 品质倍率: quality 2 (倍率 4) gives damage 40, durability 400 at full,
        // toughness 20 and value 400.
        伤害加成 = 10 * d.品质倍率[品质];
        耐久度上限 = 100 * d.品质倍率[品质];
        耐久度 = 耐久度上限;
        韧性 = 5 * d.品质倍率[品质];
        价值 = 100 * d.品质倍率[品质];
        底图 = d.品质底图[品质];
        // Quality 3 and up glows.
        发光 = 品质 >= 3;
    }
}
