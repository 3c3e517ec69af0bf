using UnityEngine;

public class Move : MonoBehaviour
{
    public Vector3 moveLimit;
    enum mov
    {
        left,rright,
    }
    /// <summary>
    /// Starts as left, the first enum value, so the first swing heads left.
    /// </summary>
    mov moves;
    private bool move;
    private void Start()
    {
        fals();
    }

    private void Update()
    {
        if (move)
        {
            switch (moves)
            {
                case mov.left:
                    // Moves 2 units per second; direction flips once x passes -moveLimit.x or
                    // moveLimit.x.
                    transform.position -= Vector3.right * Time.deltaTime * 2;
                    if (transform.position.x <= -moveLimit.x)
                    {
                        moves = mov.rright;
                    }
                    break;
                case mov.rright:
                    transform.position += Vector3.right * Time.deltaTime * 2;
                    if (transform.position.x >= moveLimit.x)
                    {
                        moves = mov.left;
                    }
                    break;
                default:
                    break;
            }
        }
    }

    void fals()
    {
        // fals and tru schedule each other, so the object rests 2–3 s and swings 2–4 s, repeating.
        Invoke("tru",Random.Range(2f, 3f));
        move = false;
    }
    void tru()
    {
        Invoke("fals", Random.Range(2f,4f));
        move = true;

    }
}
