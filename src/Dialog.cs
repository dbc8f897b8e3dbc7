/*
 * Plays a DialogObject line by line in the dialog box. ShowDialogue opens the box and starts
 * StepThroughDialogue. That coroutine hands each line to TypeWriteEffect, lets Space cut the
 * typing short, then waits for a fresh Space press before the next line. When the object has
 * responses, the last line stays up and ResponseHendler shows the choices; otherwise the box
 * closes and IsOpen goes false. Response events must be registered through AddResponseEvents
 * before the dialogue that uses them is shown.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Dialog : MonoBehaviour
{
    public bool IsOpen { get; private set; }

    [SerializeField] private TMP_Text textLabel;
    [SerializeField] private GameObject dialogBox;

    private int i = 0;
    TypeWriteEffect typeWriteEffect;

    ResponseHendler responseHendler;
    void Start()
    {
        CloseDialogueBox();
        typeWriteEffect = GetComponent<TypeWriteEffect>();
        responseHendler = GetComponent<ResponseHendler>();
    }
    public void ShowDialogue(DialogObject dialogObject)
    {
        IsOpen = true;
        dialogBox.SetActive(true);
        StartCoroutine(StepThroughDialogue(dialogObject));
    }

    public void AddResponseEvents(RespponseEvent[] respponseEvents)
    {
        responseHendler.AddResponseEvents(respponseEvents);
    }
    private IEnumerator StepThroughDialogue(DialogObject dialogObject)
    {
        for (int i = 0; i < dialogObject.Dialogue.Length; i++)
        {
            string dialogue = dialogObject.Dialogue[i];

            // Finishes once the typing effect stops, whether it ran to the end or Space cut it.
            yield return RunTypingEffect(dialogue);

            // Writing the full text covers a typing run that Space stopped midway.
            textLabel.text = dialogue;

            // With responses, the last line does not wait for Space, so the choices appear as soon
            // as it is typed.
            if (i == dialogObject.Dialogue.Length - 1 && dialogObject.HasResponses) break;

            // Waiting one frame first keeps the Space press that skipped the typing from also
            // advancing the line, since GetKeyDown stays true for that whole frame.
            yield return null;
            yield return new WaitUntil(() => Input.GetKeyDown(KeyCode.Space));
        }

        if (dialogObject.HasResponses)
        {
            responseHendler.ShowResponses(dialogObject.Responses);
        }
        else
        {
            IsOpen = false;
            CloseDialogueBox();
        }

    }

    private IEnumerator RunTypingEffect(string dialogue)
    {
        typeWriteEffect.Run(dialogue, textLabel);

        while (typeWriteEffect.IsRunning)
        {
            yield return null;

            if (Input.GetKeyDown(KeyCode.Space))
            {
                typeWriteEffect.Stop();
            }
        }
    }

    /// <summary>
    /// ResponseHendler also calls this when a picked response has no follow-up dialogue.
    /// </summary>
    public void CloseDialogueBox()
    {
        IsOpen = false;
        dialogBox.SetActive(false);
        textLabel.text = string.Empty;
    }
}
