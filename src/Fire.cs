/*
 * Launches a projectile that shows its idle sprite until useItem places it and sends it along a
 * direction. It then moves each physics step for ten seconds, then spawns a small explosion effect
 * and destroys itself.
 */
using UnityEngine;


public class Fire : MonoBehaviour
{
    float fUsedTime = 0;
    bool bUsed = false;
    Vector2 vTargetDir;
    /// <summary>
    /// Static initializer, so it is computed once when the class is first used; later changes to
    /// GameConfig.runSpeed do not alter it.
    /// </summary>
    static float fAttackSpeed = 1.5f * GameConfig.runSpeed;

    public GameObject stopSprite;
    public GameObject movePS;
    public GameObject moveSprite;
    public GameObject littleExplodePS;

    public bool bFromPlayer = false;
    public string cFromName = "";

	void Awake()
	{
        stopSprite.SetActive(true);
        movePS.SetActive(false);
        moveSprite.SetActive(false);
    }

    void FixedUpdate()
    {
        if (!bUsed)
        {
            return;
        }
        // Flight lasts ten seconds from useItem, e.g. launched at 3.0 it moves until 13.0; each
        // step adds direction times speed times fixedDeltaTime, so a longer direction vector
        // travels faster.
        if (fUsedTime + 10 > Time.time)
        {
            this.gameObject.transform.position = new Vector2(transform.position.x + vTargetDir.x * fAttackSpeed * Time.fixedDeltaTime,
                transform.position.y + vTargetDir.y * fAttackSpeed * Time.fixedDeltaTime);
        }
        else
        {
            // Cleared before exploding so the next steps return early while the delayed Destroy is
            // pending, and explode runs once.
            bUsed = false;
            explode();
        }
    }

    public void explode()
    {
        GameObject singleExplode = Instantiate(littleExplodePS, this.transform.position, Quaternion.identity);
        singleExplode.SetActive(true);
        Destroy(this.gameObject, 0.1f);
    }

    public void useItem(Vector2 vCurPos, Vector2 vCurDir)
    {
        fUsedTime = Time.time;
        bUsed = true;
        this.gameObject.transform.position = vCurPos;
        vTargetDir = vCurDir;

        stopSprite.SetActive(false);
        moveSprite.SetActive(true);
        movePS.SetActive(true);
        this.gameObject.SetActive(true);
    }
}
