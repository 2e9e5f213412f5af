using System;
/// <summary>
/// A crafting material: ore (材料种类 0) for weapons, herbs (1) for pills.
/// </summary>
[Serializable]
public class 材料
{
    public string 名称;
    public int 品质;
    public int 类型;
    public int 材料种类;
    public int 价值;
    public int 数量;
    /// <summary>
    /// The item type that it pulls the craft towards.
    /// </summary>
    public int 合成结果;
    /// <summary>
    /// Points toward each quality, 25 in all, so four materials make 100.
    /// </summary>
    public int[] 合成概率 = new int[5];
    public string 底图;
    public bool 发光;
    public string 发光图;
    public string 图标;
}
