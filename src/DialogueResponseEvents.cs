/*
 * Pairs a DialogObject with one UnityEvent per response, matched by index, for DialogActivator to
 * pass to the dialog. OnValidate, which Unity runs when inspector values change, keeps the events
 * array as long as the response array. It keeps existing entries and labels each one with its
 * response text.
 */
using System;
using UnityEngine;

public class DialogueResponseEvents : MonoBehaviour
{
    [SerializeField] private DialogObject dialogObject;
    [SerializeField] private RespponseEvent[] events;

    public DialogObject DialogObject => dialogObject;
    public RespponseEvent[] Events => events;

    public void OnValidate()
    {
        if (dialogObject == null) return;

        if (dialogObject.Responses == null) return;

        if (events != null && events.Length == dialogObject.Responses.Length) return;

        // Array.Resize keeps entries up to the new length and pads with null. For example, three
        // responses and two events leave a null third slot, which the loop then fills.
        if (events == null)
            events = new RespponseEvent[dialogObject.Responses.Length];
        else
            Array.Resize(ref events, dialogObject.Responses.Length);

        for (int i = 0; i < dialogObject.Responses.Length; i++)
        {
            Response response = dialogObject.Responses[i];
            if (events[i] != null)
            {
                events[i].name = response.ResponseText;
                continue;
            }

            events[i] = new RespponseEvent() { name = response.ResponseText };
        }
    }
}
