/*
 * Spins a currency pickup about a random axis chosen at Start, and deactivates it once it drops
 * below the death zone's height. Destroy plays the currency effect at its position before
 * deactivating it.
 */
using UnityEngine;

public class CurrencyManager : MonoBehaviour {

    public float rotateSpeed;
    public Vector3 RotationVector;
    public Transform ObjectToRotate;

    void Update()
    {
        ObjectToRotate.Rotate(RotationVector * rotateSpeed * Time.deltaTime);
        if (transform.position.y < ApplicationManager.instance.DeathZoneScript.transform.position.y)
        {
            DeactivateObject();
        }
    }

    private void Start()
    {
        RotationVector = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
    }

    public void Destroy()
    {
        ApplicationManager.instance.CreateFx(transform.position, ApplicationManager.FxPool.Currency, Vector3.one);
        DeactivateObject();
    }

    public void DeactivateObject()
    {
        gameObject.SetActive(false);
    }
}
