using UnityEngine;
/// <summary>
/// Battle panel; the home screen only holds a reference to it.
/// </summary>
public class 战斗面板 : MonoBehaviour
{
}
