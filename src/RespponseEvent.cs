/*
 * An event fired when its answer is picked, with a name that DialogueResponseEvents fills from the
 * response text.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class RespponseEvent
{
    [SerializeField] private UnityEvent onPickedResponse;

    public UnityEvent OnPickedResponse => onPickedResponse;

    [HideInInspector] public string name;
}
