/*
 * Types a dialogue line into a label a few characters at a time as game time passes. IsRunning
 * stays true until the whole line shows, or until Stop ends the typing where it is.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class TypeWriteEffect : MonoBehaviour
{
    [SerializeField] private float typewriterSpeed = 30f; // saniyede harf

    public bool IsRunning { get; private set; }

    private Coroutine typingCoroutine;

    public void Run(string textToType, TMP_Text textLabel)
    {
        typingCoroutine = StartCoroutine(TypeText(textToType, textLabel));
    }

    public void Stop()
    {
        StopCoroutine(typingCoroutine);
        IsRunning = false;
    }

    private IEnumerator TypeText(string textToType, TMP_Text textLabel)
    {
        IsRunning = true;
        textLabel.text = string.Empty;

        float t = 0;
        int charIndex = 0;
        while (charIndex < textToType.Length)
        {
            yield return null;

            t += Time.deltaTime * typewriterSpeed;
            charIndex = Mathf.Min(Mathf.FloorToInt(t), textToType.Length);
            textLabel.text = textToType.Substring(0, charIndex);
        }

        IsRunning = false;
    }
}
