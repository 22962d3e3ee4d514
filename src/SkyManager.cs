/*
 * Keeps a repeating sky near Target by jumping it XDecal sideways or YDecal upward once it drifts
 * more than one step away. It never steps down, and Init resets it to OriginPosition.
 */
using UnityEngine;

public class SkyManager : MonoBehaviour
{
    [HideInInspector] public Transform Target;
    public float XDecal;
    public float YDecal;
    public Vector3 OriginPosition;

    private void Update()
    {
        if (!ApplicationManager.instance.GameOn || ApplicationManager.instance.GameIsOver) return;
        // With XDecal 10, sky x 25 and target x 12, the gap of 13 exceeds 10, so the sky moves to
        // x 15.
        if (transform.position.x - Target.transform.position.x > XDecal)
        {
            transform.position += Vector3.left * XDecal;
        }

        if (transform.position.x - Target.transform.position.x < -XDecal)
        {
            transform.position += Vector3.right * XDecal;
        }

        if (transform.position.y - Target.transform.position.y < -YDecal)
        {
            transform.position += Vector3.up * YDecal;
        }
    }


    public void Init()
    {
        transform.position = OriginPosition;
    }

}
