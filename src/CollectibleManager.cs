/*
 * Spins a collectible, retires it once it falls below the death zone, and after
 * CollectibleAtractedToPlayer homes it toward the player with a speed multiplier that grows every
 * frame. Attraction turns the collider off so the collectible is not hit again in flight. Within
 * DistanceForCollision it credits the player, counts a star and plays the collectible effect.
 * DeactivateObject resets the collider, the attraction flag and the multiplier so a reused object
 * starts fresh.
 */
using UnityEngine;

public class CollectibleManager : MonoBehaviour
{
    [SerializeField]
    protected float rotateSpeed;
    [SerializeField]
    protected Vector3 RotationVector;
    [SerializeField]
    protected Transform ObjectToRotate;
    [SerializeField]
    protected CircleCollider2D CollectibleCollider;

    [SerializeField]
    protected bool PlayerAttraction = false;
    [SerializeField]
    protected float DistanceForCollision;
    [SerializeField]
    protected float SpeedAttraction;
    [SerializeField]
    protected float SpeedPercentage;
    [SerializeField]
    protected float InitialSpeedPercentage;
    [SerializeField]
    protected float PercentageAddedPerSecond;

    void Update ()
    {
        ObjectToRotate.Rotate(RotationVector * rotateSpeed * Time.deltaTime);
        if (transform.position.y < ApplicationManager.instance.DeathZoneScript.transform.position.y)
        {
            DeactivateObject();
        }
        if (PlayerAttraction)
        {
            Vector3 distance = ApplicationManager.instance.PlayerScript.transform.position - transform.position;
            // The step per frame is SpeedAttraction times SpeedPercentage; starting at 1 with 2
            // added per second, the multiplier reaches 3 after one second.
            transform.position += distance.normalized * SpeedAttraction * Time.deltaTime * SpeedPercentage;
            SpeedPercentage += Time.deltaTime * PercentageAddedPerSecond;
            if (distance.magnitude < DistanceForCollision)
            {
                CollectibleReachedPlayer();
            }
        }
	}

    private void Start()
    {
        // Start runs once per component, so this random spin axis is kept when the object is
        // reactivated.
        RotationVector = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
        SpeedPercentage = InitialSpeedPercentage;
    }

    public void Destroy()
    {
        ApplicationManager.instance.CreateFx(transform.position, ApplicationManager.FxPool.Collectible, Vector3.one);
        DeactivateObject();
    }

    public void DeactivateObject()
    {
        CollectibleCollider.enabled = true;
        PlayerAttraction = false;
        SpeedPercentage = InitialSpeedPercentage;
        gameObject.SetActive(false);
    }

    public void CollectibleAtractedToPlayer()
    {
        CollectibleCollider.enabled = false;
        PlayerAttraction = true;
    }

    public void CollectibleReachedPlayer()
    {
        ApplicationManager.instance.PlayerScript.PlayerHitCollectible();
        ApplicationManager.instance.starCollected ++;
        Destroy();
    }
}
