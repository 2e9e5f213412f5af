using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Title screen with three save slots; the home screen closes back to it.
/// </summary>
public class 首页 : MonoBehaviour
{
    [SerializeField]
    private Text 提示文本;

    private void Start()
    {
        单例模式<数据>.单例.首页脚本 = this;
    }

    public void 提示(string 内容)
    {
        提示文本.text = 内容;
    }

    public void 开始游戏(string 存档名)
    {
        PlayerPrefs.SetString("存档", 存档名);
        存档类.读档(存档名);
        单例模式<数据>.单例.游戏首页脚本.更新游戏首页场景();
    }
}
