/// <summary>
/// 起動状態 (初回起動は 0、起動後は 1 が保存される)
/// </summary>
public enum StartUpName
{
    FirstTime = 0
}
