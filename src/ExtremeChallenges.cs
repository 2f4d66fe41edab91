/// <summary>
/// The saved game data: only whether the ads have been removed.
/// </summary>
[System.Serializable]
public class ExtremeChallenges
{
    public bool IsAdsRemoved;
}
