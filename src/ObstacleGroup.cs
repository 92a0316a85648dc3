/*
 * Colors each child collider's sprite at random from the snake palette when the group starts; the
 * reference color is the player's head, or the Line's color when that line sits at or below this
 * group.
 */
using UnityEngine;

public class ObstacleGroup : MonoBehaviour
{
    public bool haveSnakeColor;
    // Use this for initialization
    void Start()
    {
        Collider2D[] o = GetComponentsInChildren<Collider2D>();
        Color c = GameObject.FindGameObjectWithTag("Player").transform.GetChild(0).GetComponent<SpriteRenderer>().color;
        GameObject l;
        if (((l = GameObject.FindGameObjectWithTag("Line")) != null)&&(l.transform.position.y<=transform.position.y))
            c = GameObject.FindGameObjectWithTag("Line").GetComponent<SpriteRenderer>().color;
        bool co = false;
        for (int i = 0; i < o.Length; i ++)
        {
            o[i].GetComponent<SpriteRenderer>().color = Snake.ColorOfSnake[Random.Range(0, Snake.ColorOfSnake.Length)];
            if (o[i].GetComponent<SpriteRenderer>().color == c)
                co = true;
        }


        if (haveSnakeColor == true)
        {
            // With haveSnakeColor, a random child takes the reference color when no child matched
            // it.
            if(co==false)o[Random.RandomRange(0, o.Length)].GetComponent<SpriteRenderer>().color = c;
		}

    }
}
