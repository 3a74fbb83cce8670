using UnityEngine;

namespace DataLinks
{
    /// <summary>
    /// An achievement, by the id the platform knows it by.
    /// </summary>
    [System.Serializable]
    public class DataLinkAchv
    {
        public string id;

        /// <summary>
        /// Reports the achievement 100% complete.
        /// </summary>
        public void Unlock()
        {
            Social.ReportProgress(id, 100.0, null);
        }
    }
}
