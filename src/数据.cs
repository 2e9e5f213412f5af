using System.Collections.Generic;
/// <summary>
/// The game's fixed data, and the registry through which the scripts reach each other.
/// </summary>
public class 数据
{
    public 游戏首页 游戏首页脚本;
    public 物品详情 物品详情脚本;
    public 战斗面板 战斗脚本;
    public 首页 首页脚本;

    /// <summary>
    /// The cultivation needed to leave each of the 18 major realms.
    /// </summary>
    public long[] 突破相关列表 = { 100, 300, 900, 2700, 8100, 24300, 72900, 218700, 656100, 1968300, 5904900, 17714700,
        53144100, 159432300, 478296900, 1434890700, 4304672100, 12914016300 };
    public string[] 大境界名称 = { "炼气", "筑基", "金丹", "元婴", "化神", "炼虚", "合体", "大乘", "渡劫",
        "人仙", "地仙", "天仙", "真仙", "玄仙", "金仙", "太乙", "大罗", "道祖" };
    public string[] 小境界名称 = { "初期", "中期", "后期", "圆满" };
    public string[] 地图名称 = { "青云山", "落霞谷", "万妖林" };

    /// <summary>
    /// Indexed by quality; pills and herbs use only the first four.
    /// </summary>
    public string[] 品质名称 = { "下品", "中品", "上品", "极品", "仙品" };
    public int[] 品质倍率 = { 1, 2, 4, 8, 16 };
    public string[] 品质底图 = { "道具框白色", "道具框绿色", "道具框蓝色", "道具框紫色", "道具框金色" };
    public string[] 武器类型名称 = { "剑", "刀", "枪", "锤", "扇" };
    /// <summary>
    /// By 类别: spirit stones, pills (one per crafting type), talismans.
    /// </summary>
    public string[][] 消耗品类型名称 = { new[] { "灵石" }, new[] { "聚气丹", "回血丹", "回灵丹", "培元丹", "破境丹" }, new[] { "火球符", "金刚符" } };
    public string[] 矿石类型名称 = { "赤铁", "寒铜", "秘银", "金精", "玄玉" };
    public string[] 药草类型名称 = { "灵草", "血参", "雪莲", "灵芝", "朱果" };

    /// <summary>
    /// Market rolls, a row per map. A row of 武器 and of 功法 adds up to 1; so do a map's rows of
    /// 灵石, 丹药 and 符箓 together, and its rows of 矿石 and 药草 together.
    /// </summary>
    public float[,] 市场武器生成规则 = { { 0.5f, 0.3f, 0.2f }, { 0.5f, 0.3f, 0.2f }, { 0.5f, 0.3f, 0.2f } };
    public int[,] 市场武器品质 = { { 0, 0, 1 }, { 1, 1, 2 }, { 2, 3, 4 } };
    public int[,] 市场武器类型 = { { 0, 1, 2 }, { 2, 3, 4 }, { 0, 1, 4 } };
    public float[,] 市场功法生成规则 = { { 0.5f, 0.3f, 0.2f }, { 0.5f, 0.3f, 0.2f }, { 0.5f, 0.3f, 0.2f } };
    public int[,] 市场功法品质 = { { 0, 0, 1 }, { 1, 1, 2 }, { 2, 3, 4 } };
    public int[,] 市场功法类型 = { { 0, 1, 2 }, { 0, 1, 2 }, { 0, 1, 2 } };
    public float[,] 市场灵石生成规则 = { { 0.2f }, { 0.2f }, { 0.2f } };
    public int[,] 市场灵石品质 = { { 0 }, { 1 }, { 2 } };
    public int[,] 市场灵石类型 = { { 0 }, { 0 }, { 0 } };
    public float[,] 市场丹药生成规则 = { { 0.3f, 0.2f }, { 0.3f, 0.2f }, { 0.3f, 0.2f } };
    public int[,] 市场丹药品质 = { { 0, 0 }, { 1, 1 }, { 2, 3 } };
    public int[,] 市场丹药类型 = { { 0, 1 }, { 0, 2 }, { 3, 4 } };
    public float[,] 市场符箓生成规则 = { { 0.3f }, { 0.3f }, { 0.3f } };
    public int[,] 市场符箓品质 = { { 0 }, { 1 }, { 2 } };
    public int[,] 市场符箓类型 = { { 0 }, { 1 }, { 1 } };
    public float[,] 市场矿石生成规则 = { { 0.3f, 0.2f }, { 0.3f, 0.2f }, { 0.3f, 0.2f } };
    public int[,] 市场矿石品质 = { { 0, 1 }, { 1, 2 }, { 3, 4 } };
    public int[,] 市场矿石类型 = { { 0, 1 }, { 2, 3 }, { 4, 0 } };
    public float[,] 市场药草生成规则 = { { 0.3f, 0.2f }, { 0.3f, 0.2f }, { 0.3f, 0.2f } };
    public int[,] 市场药草品质 = { { 0, 1 }, { 1, 2 }, { 2, 3 } };
    public int[,] 市场药草类型 = { { 0, 1 }, { 2, 3 }, { 4, 0 } };

    public List<材料> 矿石列表 = new List<材料>();
    public List<材料> 药草列表 = new List<材料>();
    public List<材料> 材料列表 = new List<材料>();

    /// <summary>
    /// One ore for each weapon quality and type, one herb for each pill quality and type; each pulls
    /// the craft towards its own type, and puts all its 25 points on its own quality.
    /// </summary>
    public 数据()
    {
        for (int 品质 = 0; 品质 < 5; 品质++)
        {
            for (int 类型 = 0; 类型 < 5; 类型++)
            {
                矿石列表.Add(新材料(品质, 类型, 0, 矿石类型名称, "矿石"));
                if (品质 < 4)
                {
                    药草列表.Add(新材料(品质, 类型, 1, 药草类型名称, "药草"));
                }
            }
        }
        材料列表.AddRange(矿石列表);
        材料列表.AddRange(药草列表);
    }

    private 材料 新材料(int 品质, int 类型, int 材料种类, string[] 类型名称, string 图标)
    {
        材料 m = new 材料
        {
            名称 = 品质名称[品质] + 类型名称[类型],
            品质 = 品质,
            类型 = 类型,
            材料种类 = 材料种类,
            价值 = 50 * 品质倍率[品质] + 类型,
            数量 = 1,
            合成结果 = 类型,
            底图 = 品质底图[品质],
            发光 = 品质 >= 3,
            发光图 = "发光",
            图标 = 图标
        };
        m.合成概率[品质] = 25;
        return m;
    }
}
