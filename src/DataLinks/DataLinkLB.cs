namespace DataLinks
{
    /// <summary>
    /// A leaderboard, by the id the platform knows it by.
    /// </summary>
    [System.Serializable]
    public class DataLinkLB
    {
        public string id;
    }
}
