/*
 * Makes the object alternate between resting and swinging along x: while swinging it moves 2 units
 * per second and reverses at plus or minus moveLimit.x. Rest and Swing toggle the move flag and
 * schedule each other with Invoke.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    public Vector3 moveLimit;
    enum Direction
    {
        left,rright,
    }
    Direction direction;
    private bool move;
    private void Start()
    {
        // The cycle starts in the resting phase.
        Rest();
    }

    private void Update()
    {
        if (move)
        {
            switch (direction)
            {
                case Direction.left:
                    transform.position -= Vector3.right * Time.deltaTime * 2;
                    // The position can pass the limit by one frame's step before the direction
                    // flips.
                    if (transform.position.x <= -moveLimit.x)
                    {
                        direction = Direction.rright;
                    }
                    break;
                case Direction.rright:
                    transform.position += Vector3.right * Time.deltaTime * 2;
                    if (transform.position.x >= moveLimit.x)
                    {
                        direction = Direction.left;
                    }
                    break;
                default:
                    break;
            }
        }
    }

    void Rest()
    {
        // Rest and Swing schedule each other, so the object rests 2–3 s and swings 2–4 s, repeating.
        Invoke("Swing",Random.Range(2f, 3f));
        move = false;
    }
    void Swing()
    {
        Invoke("Rest", Random.Range(2f,4f));
        move = true;

    }
}
