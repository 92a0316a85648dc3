using System.Collections;
using UnityEngine;

public class Achivement : MonoBehaviour
{
    public UILabel classicKillLabel;

    public UILabel classicLengthLabel;

    public UILabel limitLengthLabel;

    public UILabel limitKillLabel;

    /// <summary>
    /// The saved best values are written to the labels once, when the screen opens, and are not
    /// refreshed while it stays open.
    /// </summary>
    private void Start()
    {
        classicLengthLabel.text = GameSaveData.maxClassicLength.ToString();
        classicKillLabel.text = GameSaveData.maxClassicKill.ToString();
        limitLengthLabel.text = GameSaveData.maxLimitLength.ToString();
        limitKillLabel.text = GameSaveData.maxLimitKill.ToString();

        testGetRank();
    }

    private void Update()
    {
    }

    //测试获取排行榜
    private void testGetRank()
    {
        // Only the "limitLength" board is requested here, and the returned data is not used in
        // this class.
        JsonNetwork.get_instance().get_rank_data("limitLength");
    }

    private void jumpBackMain()
    {
        StartCoroutine(backMain());
    }

    private IEnumerator backMain()
    {
        // Waits 0.4 seconds before loading the "main" scene.
        yield return new WaitForSeconds(0.4f);
        Application.LoadLevel("main");
    }
}
