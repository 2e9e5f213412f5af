/// <summary>
/// One shared instance of T: the player and the game's data are reached through it.
/// </summary>
public class 单例模式<T> where T : new()
{
    public static T 单例 = new T();
}
