/// <summary>
/// The cultivation needed to leave the current major realm, from 数据.突破相关列表.
/// </summary>
public class 突破
{
    public long 突破所需修为;
    public 突破(long 突破所需修为)
    {
        this.突破所需修为 = 突破所需修为;
    }
}
