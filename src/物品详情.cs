using UnityEngine;
/// <summary>
/// Item details panel; the home screen only holds a reference to it.
/// </summary>
public class 物品详情 : MonoBehaviour
{
}
