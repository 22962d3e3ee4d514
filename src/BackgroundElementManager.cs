/*
 * Hides its own GameObject on request by deactivating it.
 */
using UnityEngine;

public class BackgroundElementManager : MonoBehaviour {

	public void DeactivateObject()
    {
        gameObject.SetActive(false);
    }
}
