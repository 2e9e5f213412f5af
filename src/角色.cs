/*
 * Holds a character's realm, stats, age and lifespan, with realm names looked up in the shared 数据
 * tables; age and lifespan are counted in months and shown in whole years.
 */
using System;
/// <summary>
/// A character; age and lifespan are kept in months.
/// </summary>
[Serializable]
public class 角色
{
    public string 名称 = "无名";
    public int 大境界;
    public int 小境界;
    public string 大境界名称 => 单例模式<数据>.单例.大境界名称[大境界];
    public string 小境界名称 => 单例模式<数据>.单例.小境界名称[小境界];
    public long 战力 = 10;
    public long 速度 = 10;
    public long 血量 = 100;
    public long 血量上限 = 100;
    public long 灵力 = 50;
    public long 灵力上限 = 50;
    public int _年龄 = 16 * 12;
    public int _寿命 = 100 * 12;
    public int 年龄 => _年龄 / 12;
    public int 寿命 => _寿命 / 12;
    public 消耗品 灵石;
    public 功法 功法;

    public bool 寿元耗尽()
    {
        // Strictly greater: with a 1200-month lifespan, the end comes at month 1201.
        return _年龄 > _寿命;
    }
}
