/*
 * Moves and spins a scene object on each physics step. FixedUpdate turns it about its local z
 * axis, then slides it along the line from the min corner toward the max corner, clamping it to a
 * bound and flipping the speed's sign once it passes one. Bounds are offsets from the position
 * Start records.
 */
using UnityEngine;

public class ObstacleMove : MonoBehaviour
{
    public float fMinX;
    public float fMaxX;

    public float fMinY;
    public float fMaxY;

    public float fMoveSpeed;
    public float fAngleRate;

    /// <summary>
    /// Start position; every min/max bound is added to it.
    /// </summary>
    Vector2 vOrigPos;
    // Start is called before the first frame update
    void Start()
    {
        vOrigPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void checkRotate()
    {
        if(fAngleRate == 0)
        {
            return;
        }

        Vector3 vAxis = Vector3.forward;

        // Degrees per second times the fixed step length gives this step's rotation.
        vAxis = Vector3.forward * Time.fixedDeltaTime * fAngleRate;

        transform.Rotate(vAxis, Space.Self);
    }

    void checkMove()
    {
        if(fMoveSpeed == 0)
        {
            return;
        }

        bool complete = false;

        Vector3 moveDirection = new Vector3(fMaxX-fMinX, fMaxY-fMinY, 0);

        // The direction is normalized, so speed is in units per second; a negative speed heads
        // toward the min corner.
        Vector3 translate = moveDirection.normalized * fMoveSpeed * Time.fixedDeltaTime + this.transform.position;

        // if x minus
        if (this.transform.position.x < vOrigPos.x + fMinX-0.01f)
        {
            translate = new Vector2(vOrigPos.x + fMinX, translate.y);
            complete = true;
        }

        // if x plus
        if (this.transform.position.x > vOrigPos.x + fMaxX+0.01f)
        {
            translate = new Vector2(vOrigPos.x + fMaxX, translate.y);
            complete = true;
        }

        // if y minus
        if (this.transform.position.y < vOrigPos.y + fMinY-0.01f)
        {
            translate = new Vector2(translate.x, vOrigPos.y + fMinY);
            complete = true;
        }

        // if y plus
        if (this.transform.position.y > vOrigPos.y + fMaxY+0.01f)
        {
            translate = new Vector2(translate.x, vOrigPos.y + fMaxY);
            complete = true;
        }


        this.transform.position = translate;

        if (complete == true)
        {
            // Reversing the sign sends the next step back the other way.
            fMoveSpeed = -fMoveSpeed;
        }
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        checkRotate();
        checkMove();
    }
}
