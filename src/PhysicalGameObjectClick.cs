/*
 * Forwards each pointer click the event system reports on this object to the delegate assigned to
 * EventToTrigger.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class PhysicalGameObjectClick : MonoBehaviour, IPointerClickHandler
{
    public Action EventToTrigger;
    public void OnPointerClick(PointerEventData eventData)
    {
        EventToTrigger();
    }
}
