using UnityEngine;
/// <summary>
/// Old-age panel, opened once the age passes the lifespan.
/// </summary>
public class 年事已高 : MonoBehaviour
{
    public void 打开面板()
    {
        gameObject.SetActive(true);
    }
}
