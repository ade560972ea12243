/// <summary>
/// フリーバトルの試合時間 (MstData.FreeBattleMsts の並び順)
/// </summary>
public enum GameTime
{
    //約1分
    m1,
    //約3分
    m3,
    //約5分
    m5
}
