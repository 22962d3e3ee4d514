/*
 * Keeps this object alive across scene loads, starting from its Start call.
 */
using UnityEngine;

public class ManagerContainer : MonoBehaviour
{
    private void Start()
    {
        DontDestroyOnLoad(this);
    }
}
