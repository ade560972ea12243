/// <summary>
/// シーン名 (名前がそのままシーン名、値がビルド番号)
/// </summary>
public enum SceneName
{
    Main,
    Title,
    Game,
    FreeBattle,
    BattleBoard,
    RacketSelect,
    Shop,
    Achievement
}
