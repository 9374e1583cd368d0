/// <summary>
/// Two play modes, OnlyMissions and Free, kept in PlayerData.GameRegime.
/// </summary>
public enum GameRegime
{
    OnlyMissions, Free
}
