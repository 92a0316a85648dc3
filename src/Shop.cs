/*
 * Holds leaderboard labels for classic and limit kill and length scores and their ranks;
 * jumpBackMain returns to the main scene after a 0.4 second delay, and testGetRank requests the
 * limit_length rank data.
 */
using I2.Loc;
using System.Collections;
using UnityEngine;

public class Shop : MonoBehaviour
{
    public UILabel classicKillLabel;

    public UILabel classicLengthLabel;

    public UILabel limitLengthLabel;

    public UILabel limitKillLabel;

    public UILabel classicKillRankLabel;

    public UILabel classicLengthRankLabel;

    public UILabel limitLengthRankLabel;

    public UILabel limitKillRankLabel;

    public Shop()
    {
    }

    private void clickItemButton()
    {
        Debug.Log("clickItemButton");
    }

    /// <summary>
    /// Runs as a coroutine, so the wait does not block the frame.
    /// </summary>
    private IEnumerator backMain()
    {
        yield return new WaitForSeconds(0.4f);
        Application.LoadLevel("main");
    }

    private void jumpBackMain()
    {
        base.StartCoroutine(this.backMain());
    }

    private void Start()
    {
    }

    private void testGetRank()
    {
        JsonNetwork.get_instance().get_rank_data("limit_length");
    }

    private void Update()
    {
    }
}
