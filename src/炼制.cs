/*
 * Runs a four-slot crafting panel. The player fills each slot with one unit from a sorted
 * temporary view of the material bag, then 开始炼制 rolls a quality and a type from the slotted
 * materials and adds a new weapon or consumable. 材料数组 is the shared state: a pick takes one unit
 * off its bag entry's 数量, and a reset or close hands it back through 材料入包, unless crafting
 * consumed it. 炼制类型, set from the toggle, chooses which view the slots open and which item is
 * made. The craft button appears only with all four slots filled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class 炼制 : MonoBehaviour
{
    [SerializeField]
    private Transform[] 炼制材料;
    [SerializeField]
    private Text 炼制文本提示;

    [SerializeField] private Toggle 武器;

    /// <summary>
    /// 炼制类型
    /// 0 武器
    /// 1 消耗品
    /// </summary>
    private int 炼制类型;
    [SerializeField]
    private GameObject 炼制背包面板;
    [SerializeField]
    private Transform 炼制背包容器;
    [SerializeField]
    private GameObject 材料预制体;

    [SerializeField]
    private GameObject 炼制结果面板;
    [SerializeField]
    private GameObject 炼制按钮;
    
    /// <summary>
    /// Each non-null slot holds the bag entry itself, and one unit of it has already been taken off
    /// its 数量.
    /// </summary>
    private 材料[] 材料数组 = new 材料[4];

    /// <summary>
    /// Built from 材料背包 by 材料种类: 0 goes here and anything else goes to the herb view. Both views are
    /// sorted by 价值, highest first, and hold the same objects as the bag, so 数量 changes show in
    /// both.
    /// </summary>
    private List<材料> 临时矿石背包;
    private List<材料> 临时药草背包;
    public void 打开炼制面板()
    {
        // Opening always resets to weapon mode and hides the bag and result sub-panels.
        炼制类型 = 0;
        武器.isOn = true;
        gameObject.SetActive(true);
        炼制背包面板.SetActive(false);
        炼制结果面板.SetActive(false);
        判断炼制按钮显示();
        初始化炼制面板();
    }

    private void 初始化炼制面板()
    {
        //初始化背包
        临时矿石背包 = new List<材料>();
        临时药草背包 = new List<材料>();
        int l = 单例模式<玩家>.单例.材料背包.Count;
        int i;
        for (i = 0; i < l; i++)
        {
            if (单例模式<玩家>.单例.材料背包[i].材料种类 == 0)
            {
                临时矿石背包.Add(单例模式<玩家>.单例.材料背包[i]);
            }
            else
            {
                临时药草背包.Add(单例模式<玩家>.单例.材料背包[i]);
            }
        }
        临时矿石背包.Sort((x, y) => y.价值.CompareTo(x.价值));
        临时药草背包.Sort((x, y) => y.价值.CompareTo(x.价值));
        // A unit still in a slot is handed back before the slot is cleared, so switching type or
        // crafting again does not lose it.
        for (i = 0; i < 4; i++)
        {
            if (材料数组[i] != null)
            {
                单例模式<玩家>.单例.材料入包(材料数组[i], 1);
                材料数组[i] = null;
            }
            
            // Copy of i for the closure. The handler reads 炼制类型 when clicked, so the bag it opens
            // follows the current type.
            int 下标 = i;
            炼制材料[i].GetComponent<Image>().sprite = Resources.Load($"素材/物品/道具框灰色", typeof(Sprite)) as Sprite;
            炼制材料[i].GetChild(0).gameObject.SetActive(false);
            炼制材料[i].GetChild(1).gameObject.SetActive(false);
            // Listeners are removed first, so repeated initialisation does not stack handlers on
            // the slot buttons.
            炼制材料[i].GetComponent<Button>().onClick.RemoveAllListeners();
            炼制材料[i].GetComponent<Button>().onClick.AddListener(
                    () =>
                    {
                        打开背包(下标,炼制类型==0? 临时矿石背包: 临时药草背包);

                    }
                );
            材料数组[i] = null;
        }
        判断炼制按钮显示();
    }
    public void 切换炼制类型()
    {
        // A toggle that is on selects 0, the weapon type. Switching type empties the slots.
        炼制类型 = 武器.isOn ? 0 : 1;
        初始化炼制面板();
    }
    //开始炼制

    public void 开始炼制()
    {
        
        //先计算概率
        int[] 概率1 = 计算炼制概率(1);
        // 计算炼制概率(1) sums the slotted 合成概率 and gives i, the first constructor argument. 计算炼制概率(0)
        // gives 25 per slot to each 合成结果 and gives j. For results 2, 2, 3, 0, the running sums are
        // 25, 25, 75, 100, so rolls 25–74 pick 2.
        int[] 概率2 = 计算炼制概率(0);

        int i = 0, j = 0;
        // The roll is 0–99 and is compared with <, so each bucket takes as many values as its
        // weight. If the weights total less than 100, a roll that falls past them keeps index 0.
        int 最终结果1 = UnityEngine.Random.Range(0, 100);
        int t1 = 0;
        int 最终结果2 = UnityEngine.Random.Range(0, 100);
        int t2 = 0;
        for (int k = 0; k < 概率1.Length; k++)
        {
            t1 += 概率1[k];
            if (最终结果1 < t1)
            {
                i = k;
                break;
            }

        }
        for (int k = 0; k < 概率2.Length; k++)
        {
            t2 += 概率2[k];
            if (最终结果2 < t2)
            {
                j = k;
                break;
            }

        }
        //销毁材料
        for (int p = 0; p < 4; p++)
        {
            if (材料数组[p] != null)
            {
                // The pick already took this unit off its bag entry; an entry left at 0 leaves the bag.
                if (材料数组[p].数量 <= 0)
                {
                    单例模式<玩家>.单例.材料背包.Remove(材料数组[p]);
                }
                材料数组[p] = null;
            }
        }

        // The weapon type makes a 武器, and any other type makes a 消耗品 of kind 1.
        if (炼制类型 == 0)
        {
            武器 w = new 武器(i, j);
            单例模式<玩家>.单例.武器背包.Add(w);
            显示炼制结果(w);
        }
        else
        {
            消耗品 f = new 消耗品(1, i, j);
            单例模式<玩家>.单例.消耗品背包.Add(f);
            显示炼制结果(f);
        }

    }

    private void 显示炼制结果(武器 w)
    {
        炼制结果面板.SetActive(true);

        // Result card layout: child 0 is the frame, its child 0 the glow, child 1 the icon and
        // child 2 the text.
        炼制结果面板.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load($"素材/物品/" + w.底图, typeof(Sprite)) as Sprite;
        炼制结果面板.transform.GetChild(0).GetChild(0).gameObject.SetActive(w.发光);
        炼制结果面板.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load($"素材/物品/" + w.发光图, typeof(Sprite)) as Sprite;
        炼制结果面板.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = Resources.Load($"素材/物品/" + w.图标, typeof(Sprite)) as Sprite;
        炼制结果面板.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = $"<size=28>{w.名称}</size>\n攻击力：{w.伤害加成}\n耐久：{w.耐久度}/{w.耐久度上限}" +
            $"\n韧性：{w.韧性}" +
            $"\n价值：{w.价值}";
        // The item is already in the bag when this runs, so the save includes it.
        存档类.存档(PlayerPrefs.GetString("存档"));
    }
    private void 显示炼制结果(消耗品 w)
    {
        炼制结果面板.SetActive(true);

        炼制结果面板.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load($"素材/物品/" + w.底图, typeof(Sprite)) as Sprite;
        炼制结果面板.transform.GetChild(0).GetChild(0).gameObject.SetActive(w.发光);
        炼制结果面板.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load($"素材/物品/" + w.发光图, typeof(Sprite)) as Sprite;
        炼制结果面板.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = Resources.Load($"素材/物品/" + w.图标, typeof(Sprite)) as Sprite;
        炼制结果面板.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = $"<size=28>{w.名称}</size>\n突破值：{w.突破值}" +
            $"\n价值：{w.价值}";
        存档类.存档(PlayerPrefs.GetString("存档"));
    }
    //再次炼制方法
    public void 再次炼制方法()
    {
        // After a craft the slots are already empty, so reinitialising only rebuilds the views and
        // slot visuals.
        炼制结果面板.SetActive(false);
        初始化炼制面板();
    }

    //计算炼制概率
    private int[] 计算炼制概率(int 计算品质)
    {
        int[] _ran;
        int l;
        int l2;
        // Consumable quality uses four buckets and every other case uses five. So 合成概率 needs at
        // least that many entries, and 合成结果 must stay below the bucket count.
        if (计算品质 == 1 && 炼制类型 == 1)
        {
            l = 4;
            l2 = 4;
            _ran = new int[4];
        }
        else
        {
            l = 4;
            l2 = 5;
            _ran = new int[5];
        }
        // Reads all four slots without a null check, which relies on the craft button showing only
        // when every slot is filled.
        for (int k = 0; k < l; k++)
        {

            if (计算品质 == 0)
            {
                if (炼制类型 == 0)
                {
                    // Four slots at 25 each total exactly 100, so every 0–99 roll lands in a
                    // bucket.
                    _ran[材料数组[k].合成结果] += 25;
                }
                else
                {
                    _ran[材料数组[k].合成结果] += 25;
                }
            }
            else
            {
                for (int i = 0; i < l2; i++)
                {

                    if (炼制类型 == 0)
                    {
                        // Raw per-slot values are summed, so a bucket's chance is its combined
                        // share. The buckets cover every roll only if the four materials' values
                        // total 100.
                        _ran[i] += 材料数组[k].合成概率[i];
                    }
                    else
                    {
                        _ran[i] += 材料数组[k].合成概率[i];
                    }
                }
            }
        }
        return _ran;
    }

    public void 打开背包(int 槽位, List<材料> list)
    {
        炼制背包面板.SetActive(true);

        int l;
        int i;
        // The count is read before destroying. Destroy takes effect after the frame, so new
        // entries are created alongside the old ones.
        l = 炼制背包容器.childCount;
        int j;
        for (j = 0; j < l; j++)
        {
            Destroy(炼制背包容器.GetChild(j).gameObject);
        }

        l = list.Count;
        // Sorts the caller's list in place, so the indexes captured below match this order.
        list.Sort((x, y) => y.价值.CompareTo(x.价值));
        for (i = 0; i < l; i++)
        {
            int 下标 = i;

            // Only materials whose 材料种类 equals 炼制类型 get a button. The index still refers to the
            // full list.
            if (list[下标].材料种类 == 炼制类型)
            {
                GameObject g = Instantiate(材料预制体, 炼制背包容器);

                g.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load($"素材/物品/" + list[下标].底图, typeof(Sprite)) as Sprite;
                g.transform.GetChild(0).GetChild(0).gameObject.SetActive(list[下标].发光);
                g.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load($"素材/物品/" + list[下标].发光图, typeof(Sprite)) as Sprite;
                g.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = Resources.Load($"素材/物品/" + list[下标].图标, typeof(Sprite)) as Sprite;
                g.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
                g.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = $"{list[下标].数量}";
                // The pick handler captures the slot and the list index. If an earlier pick
                // removed an entry from the list, the captured index can point at a different
                // material.
                g.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
                {
                    if (材料数组[槽位] != null)
                    {
                        // The previously slotted unit goes back to its bag entry, and back into
                        // this list if it had left it.
                        单例模式<玩家>.单例.材料入包(材料数组[槽位], 1);
                        if (!list.Contains(材料数组[槽位])) list.Add(材料数组[槽位]);
                    }
                    材料数组[槽位] = list[下标];
                    炼制材料[槽位].GetComponent<Image>().sprite = Resources.Load($"素材/物品/" + list[下标].底图, typeof(Sprite)) as Sprite;
                    炼制材料[槽位].transform.GetChild(0).gameObject.SetActive(list[下标].发光);
                    炼制材料[槽位].transform.GetChild(1).gameObject.SetActive(true);
                    炼制材料[槽位].transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load($"素材/物品/" + list[下标].发光图, typeof(Sprite)) as Sprite;
                    炼制材料[槽位].transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load($"素材/物品/" + list[下标].图标, typeof(Sprite)) as Sprite;
                    // This decrements the shared bag entry, so the bag count drops as soon as a
                    // unit is slotted.
                    list[下标].数量--;
                    if (list[下标].数量 <= 0)
                    {
                        list.Remove(list[下标]);
                    }
                    炼制背包面板.SetActive(false);
                    判断炼制按钮显示();
                });
            }
        }
    }
    private void 判断炼制按钮显示()
    {
        int i = 0;
        for(int k = 0;k < 4;k++)
        {
            if (材料数组[k] != null)
            {
                i++;
            }
        }

        // Shown only with all four slots filled. Fewer hides the button, which keeps 计算炼制概率 from
        // reading an empty slot.
        炼制按钮.SetActive(i==4);
    }
    //关闭面板
    public void 关闭面板()
    {
        // Slotted units go back to the bag on close. A craft has already nulled its slots, so
        // consumed units are not returned.
        for (int p = 0; p < 4; p++)
        {
            if (材料数组[p] != null)
            {
                单例模式<玩家>.单例.材料入包(材料数组[p], 1);
                材料数组[p] = null;
            }
        }
        gameObject.SetActive(false);
    }
}
