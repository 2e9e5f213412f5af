using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// One card of the pool.
/// </summary>
public class 卡片 : MonoBehaviour
{
    /// <summary>
    /// Turns the card face down, drawable only while 可抽. This ends a flip, so resting is allowed again.
    /// </summary>
    public void 回到初始状态(bool 可抽)
    {
        GetComponent<Button>().interactable = 可抽;
        单例模式<数据>.单例.游戏首页脚本.休息按钮可点击 = true;
    }
}
