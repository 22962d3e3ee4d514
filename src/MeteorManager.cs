using UnityEngine;
using DG.Tweening;

/// <summary>
/// SCRIPT DESTINE AUX METEORES. IL PERMET DE LES FAIRE TOURNER ET DE LES DESACTIVER.
/// </summary>
public class MeteorManager : MonoBehaviour {

    public float rotateSpeed;
    private Vector3 rotationVector;

    private void Start()
    {
        rotationVector = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
    }

    private void Update()
    {
        // Checked before rotating, so a hidden meteor still rotates this frame.
        if (transform.position.y < ApplicationManager.instance.DeathZoneScript.transform.position.y)
        {
            DesactivateObject();
        }
        transform.Rotate(rotationVector * rotateSpeed * Time.deltaTime);
    }

    public void Destroy()
    {
        DesactivateObject();
    }

    void DesactivateObject()
    {
        gameObject.SetActive(false);
    }
}
