/// <summary>
/// The card pool's draw odds in percent: 0 terrifying enemy, 1 strong enemy, 2 weak enemy,
/// 3 more resources, 4 much, 5 most, 6 few.
/// </summary>
public class 抽卡
{
    public int[] 抽卡概率;
    public bool 可抽卡;

    /// <summary>
    /// In adventure mode the yellow, red, grey and black cards (5, 2, 1, 0) are doubled, and the
    /// difference comes off the few-resources card.
    /// </summary>
    public void 初始化抽卡概率()
    {
        抽卡概率 = new[] { 1, 4, 15, 15, 5, 1, 59 };
        if (单例模式<玩家>.单例.冒险模式)
        {
            foreach (int i in new[] { 5, 2, 1, 0 })
            {
                抽卡概率[6] -= 抽卡概率[i];
                抽卡概率[i] *= 2;
            }
        }
    }
}
