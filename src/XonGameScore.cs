/*
 * Score display hook; AddScore ignores its amount and only calls the refresh method, whose body is
 * empty.
 */
using UnityEngine;

public class XonGameScore : MonoBehaviour {

    void Start()
    {
        UpdateScoreShow();
    }

    public void AddScore(int score)
    {
        UpdateScoreShow();
    }

    protected void UpdateScoreShow()
    {
    }
}
