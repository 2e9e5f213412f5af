// Does Unity's part for the game: builds the objects that the scripts expect, as Unity loads them
// from the scene, fills their [SerializeField] fields, wires the buttons as the scene's OnClick does,
// calls Start, and clicks objects by path.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class 场景
{
    /// <summary>
    /// Objects with no parent; 找, 找路径 and 画面 start only from these, so an object outside them is
    /// neither drawn nor found by path.
    /// </summary>
    private readonly List<GameObject> 根 = new List<GameObject>();
    /// <summary>
    /// Every component made through 物体, in creation order; serialized fields are filled and Start
    /// is called by walking this list.
    /// </summary>
    private readonly List<Component> 组件 = new List<Component>();

    public 场景()
    {
        GameObject 标题 = 物体("首页", null, typeof(首页));
        物体("提示文本", 标题, typeof(Text));
        for (int i = 1; i <= 3; i++) 物体("存档" + i, 标题, typeof(Button));

        GameObject 主 = 物体("游戏首页", null, typeof(游戏首页));
        foreach (string 名 in new[] { "当前境界", "每日增加修为", "当前经验", "玩家名称", "玩家战力", "玩家速度", "玩家血量", "玩家灵力", "玩家寿命", "玩家黄金", "所在地图文本", "冒险模式文本" })
            物体(名, 主, typeof(Text));
        foreach (string 名 in new[] { "修为条", "玩家血量图", "玩家灵力图" }) 物体(名, 主, typeof(Slider));
        foreach (string 名 in new[] { "突破按钮", "休息", "回首页", "看广告", "抽卡概率", "炼制" }) 物体(名, 主, typeof(Button));
        物体("冒险模式按钮", 主, typeof(Toggle));
        GameObject 卡池 = 物体("卡池容器", 主);
        // The ten cards share the name 卡片, so they are reached by index, as in 卡池容器/3.
        for (int i = 0; i < 10; i++) 物体("卡片", 卡池, typeof(卡片), typeof(Button));
        GameObject 概率 = 物体("抽卡概率文本容器", 主);
        // Seven rows named 行, each with one Text child, reached by index such as 抽卡概率文本容器/3/Text.
        for (int i = 0; i < 7; i++) 物体("Text", 物体("行", 概率), typeof(Text));
        物体("物品详情", 主, typeof(物品详情)).SetActive(false);
        物体("战斗", 主, typeof(战斗面板)).SetActive(false);
        物体("年事已高脚本", 主, typeof(年事已高)).SetActive(false);

        GameObject 炼制面板 = 物体("炼制面板", 主, typeof(炼制));
        GameObject 槽 = 物体("炼制材料", 炼制面板);
        for (int i = 0; i < 4; i++)
        {
            GameObject g = 物体("槽", 槽, typeof(Image), typeof(Button));
            物体("发光", g, typeof(Image));
            物体("图标", g, typeof(Image));
        }
        物体("炼制文本提示", 炼制面板, typeof(Text));
        物体("武器", 炼制面板, typeof(Toggle));
        物体("炼制背包容器", 物体("炼制背包面板", 炼制面板));
        GameObject 结果 = 物体("炼制结果面板", 炼制面板);
        格子(结果, typeof(Image));
        物体("再次炼制", 结果, typeof(Button));
        物体("关闭", 炼制面板, typeof(Button));
        物体("炼制按钮", 炼制面板, typeof(Button));
        GameObject 预制体 = 物体("材料预制体", null);
        // Taken out of 根 so it is neither drawn nor clicked, yet it is still searched when fields
        // are filled below.
        根.Remove(预制体);
        格子(预制体, typeof(Image), typeof(Button));

        // Only the game's own scripts, those in the assembly of 首页; the UI components from the
        // stub are skipped.
        foreach (Component s in 组件.Where(c => c is MonoBehaviour && c.GetType().Assembly == typeof(首页).Assembly))
        {
            foreach (FieldInfo f in s.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                if (f.IsDefined(typeof(SerializeField)))
                {
                    // Each serialized field is bound by its own name to an object, the shown one
                    // first when several share the name; a GameObject field gets the object, any
                    // other field a component of its type found there.
                    f.SetValue(s, 取(找(f.Name, 根.Append(预制体)), f.FieldType));
                }
            }
        }

        首页 t = 标题.GetComponent<首页>();
        游戏首页 h = 主.GetComponent<游戏首页>();
        炼制 l = 炼制面板.GetComponent<炼制>();
        for (int i = 1; i <= 3; i++)
        {
            string 存档名 = "存档" + i;
            // 存档名 is declared inside the loop body, so each lambda keeps its own slot name rather
            // than the last one.
            连(存档名, () => t.开始游戏(存档名));
        }
        连("休息", h.休息);
        连("回首页", h.回首页);
        连("看广告", h.看广告拿钱);
        连("抽卡概率", h.点开抽卡概率面板);
        连("炼制", l.打开炼制面板);
        连("炼制按钮", l.开始炼制);
        连("再次炼制", l.再次炼制方法);
        连("关闭", l.关闭面板);
        // The toggle's new value is dropped; 切换冒险模式 takes no argument.
        找("冒险模式按钮", 根).GetComponent<Toggle>().onValueChanged.AddListener(_ => h.切换冒险模式());
        找("武器", 根).GetComponent<Toggle>().onValueChanged.AddListener(_ => l.切换炼制类型());
        主.SetActive(false);
        炼制面板.SetActive(false);

        // Start runs once per script that has one, in creation order with 首页's first, whether or
        // not its object is shown.
        foreach (Component s in 组件.Where(c => c is MonoBehaviour).ToList())
        {
            s.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(s, null);
        }
    }

    /// <summary>
    /// A '/'-separated path of object names or child indices; the first name is looked for in the
    /// whole scene, shown objects first.
    /// </summary>
    public GameObject 找路径(string 路径)
    {
        string[] 段 = 路径.Split('/');
        Transform t = 找(段[0], 根)?.transform;
        foreach (string s in 段.Skip(1))
        {
            if (t == null) break;
            // A segment that parses as a number is a child index, anything else a child name; an
            // index past the end or an unknown name makes the result null. For example,
            // 炼制背包容器/1/0/文本 is the second listed item, its frame, then the frame's text.
            t = int.TryParse(s, out int i) ? (i < t.childCount ? t.GetChild(i) : null) : t.Find(s);
        }
        return t?.gameObject;
    }

    /// <summary>
    /// A Button runs its onClick, a Toggle flips and runs onValueChanged; then the frame ends.
    /// </summary>
    public string 点击(string 路径)
    {
        GameObject g = 找路径(路径);
        string 结果 = "";
        // The checks run in order, so missing wins over hidden and hidden over disabled; an empty
        // result means the click went through.
        if (g == null) 结果 = "没有这个物体";
        else if (!g.activeInHierarchy) 结果 = "没有显示，不能点";
        else if (g.GetComponent<Button>() is Button b)
        {
            if (b.interactable) b.onClick.Invoke();
            else 结果 = "按钮不可点";
        }
        else if (g.GetComponent<Toggle>() is Toggle o)
        {
            // The stub's isOn setter raises no event, so flipping and notifying are done as two
            // steps.
            o.isOn = !o.isOn;
            o.onValueChanged.Invoke(o.isOn);
        }
        else 结果 = "不是按钮";
        // Runs whatever the outcome, so objects that handlers Destroyed are detached before the
        // next lookup or 画面.
        UnityEngine.Object.EndOfFrame();
        return 结果;
    }

    /// <summary>
    /// Every shown Text as "name: text", every shown Button and Toggle in brackets.
    /// </summary>
    public string 画面()
    {
        StringBuilder sb = new StringBuilder();
        // Walks only shown subtrees, depth first, so a hidden panel's children go with it.
        foreach (Transform t in 根.SelectMany(g => 遍历(g.transform, true)))
        {
            string 缩进 = new string(' ', 深度(t) * 2);
            if (t.GetComponent<Text>() is Text x) sb.AppendLine($"{缩进}{t.gameObject.name}: {x.text}");
            if (t.GetComponent<Button>() is Button b) sb.AppendLine($"{缩进}[{t.gameObject.name}]{(b.interactable ? "" : " 不可点")}");
            if (t.GetComponent<Toggle>() is Toggle o) sb.AppendLine($"{缩进}[{t.gameObject.name}: {(o.isOn ? "开" : "关")}]");
        }
        return sb.ToString();
    }

    private GameObject 物体(string 名, GameObject 父, params Type[] 类型)
    {
        GameObject g = new GameObject(名);
        foreach (Type t in 类型) 组件.Add(g.AddComponent(t));
        if (父 == null) 根.Add(g);
        else g.transform.SetParent(父.transform);
        return g;
    }

    /// <summary>
    /// An item frame: child 0 with the given components, and children glow, icon and count.
    /// </summary>
    private void 格子(GameObject 父, params Type[] 类型)
    {
        // 格子 is called before anything else is added to its parent, so the frame is child 0 and
        // paths reach its text as …/0/文本.
        GameObject g = 物体("格子", 父, 类型);
        物体("发光", g, typeof(Image));
        物体("图标", g, typeof(Image));
        物体("文本", g, typeof(Text));
    }

    private static object 取(GameObject g, Type 类型)
    {
        if (类型 == typeof(GameObject)) return g;
        if (!类型.IsArray) return g.GetComponent(类型);
        // An array field gets one element per child of the named object, in child order, each read
        // with the element type; ten cards under one object give ten elements.
        Array a = Array.CreateInstance(类型.GetElementType(), g.transform.childCount);
        for (int i = 0; i < a.Length; i++) a.SetValue(取(g.transform.GetChild(i).gameObject, 类型.GetElementType()), i);
        return a;
    }

    private void 连(string 名, Action 动作) => 找(名, 根).GetComponent<Button>().onClick.AddListener(动作);

    private static GameObject 找(string 名, IEnumerable<GameObject> 范围)
    {
        List<Transform> 所有 = 范围.SelectMany(g => 遍历(g.transform, false)).Where(t => t.gameObject.name == 名).ToList();
        // Searches every subtree including hidden objects, takes the first shown match in
        // depth-first order, else the first match of any kind, else null.
        return (所有.Find(t => t.gameObject.activeInHierarchy) ?? 所有.FirstOrDefault())?.gameObject;
    }

    private static IEnumerable<Transform> 遍历(Transform t, bool 只要显示的)
    {
        if (只要显示的 && !t.gameObject.activeSelf) yield break;
        yield return t;
        for (int i = 0; i < t.childCount; i++)
            foreach (Transform c in 遍历(t.GetChild(i), 只要显示的)) yield return c;
    }

    private static int 深度(Transform t) => t.parent == null ? 0 : 深度(t.parent) + 1;
}
