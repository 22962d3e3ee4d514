/*
 * Receives pointer-down events on a UI element through IPointerDownHandler, and 2D trigger entries
 * through its MonoBehaviour callback.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class ButtonManager : MonoBehaviour , IPointerDownHandler {

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
    }
}
