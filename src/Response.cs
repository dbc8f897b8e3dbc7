/*
 * One answer choice: the text on its button and the DialogObject that follows it, or none to
 * close.
 */
using System;
using UnityEngine;

[Serializable]

public class Response
{
    [SerializeField] private string responseText;
    [SerializeField] private DialogObject dialogObject;
    public string ResponseText => responseText;
    public DialogObject DialogObject => dialogObject;
}
