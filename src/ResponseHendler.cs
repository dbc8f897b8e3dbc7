/*
 * Shows answer choices for the dialog and handles the pick. ShowResponses clones the button
 * template once per response into the container and sizes the box to fit. Clicking a button calls
 * OnPickedResponse. That method hides and destroys the buttons and fires the event stored for that
 * index. It then drops the stored events and either shows the response's follow-up DialogObject or
 * closes the dialog box.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResponseHendler : MonoBehaviour
{
    [SerializeField] private RectTransform responseBox;
    [SerializeField] private RectTransform responseButtonTemplate;
    [SerializeField] private RectTransform responseContainer;

    Dialog dialog;
    RespponseEvent[] respponseEvents;
    List<GameObject> tempResponseButton = new List<GameObject>();
    void Start()
    {
        dialog = GetComponent<Dialog>();
    }

    public void AddResponseEvents(RespponseEvent[] respponseEvents)
    {
        this.respponseEvents = respponseEvents;
    }
    public void ShowResponses(Response[] responses)
    {
        float responseBoxHeight = 0;

        for (int i = 0; i < responses.Length; i++)
        {
            Response response = responses[i];
            // Copying i gives each click listener its own index. Without the copy, every lambda
            // would share the single loop variable and see its final value.
            int responseIndex = i;

            GameObject responseButton = Instantiate(responseButtonTemplate.gameObject, responseContainer);
            responseButton.SetActive(true);
            responseButton.GetComponent<TMPro.TMP_Text>().text = response.ResponseText;
            responseButton.GetComponent<Button>().onClick.AddListener(() => OnPickedResponse(response, responseIndex));

            tempResponseButton.Add(responseButton);
            // Box height is the template height times the number of responses, e.g. three
            // responses with a 40-unit template give 120.
            responseBoxHeight += responseButtonTemplate.sizeDelta.y;
        }

        responseBox.sizeDelta = new Vector2(responseBox.sizeDelta.x, responseBoxHeight);
        responseBox.gameObject.SetActive(true);
    }

    public void OnPickedResponse(Response response, int responseIndex)
    {
        responseBox.gameObject.SetActive(false);

        foreach (GameObject responseButton in tempResponseButton)
        {
            Destroy(responseButton);
        }
        tempResponseButton.Clear();

        // The bound check allows fewer events than responses; a choice without an event simply
        // continues.
        if (respponseEvents != null && responseIndex < respponseEvents.Length)
        {
            respponseEvents[responseIndex].OnPickedResponse?.Invoke();
        }
        // Events apply to one pick only, so a follow-up dialogue has none unless AddResponseEvents
        // is called again.
        respponseEvents = null;

        if (response.DialogObject)
        {
            dialog.ShowDialogue(response.DialogObject);
        }
        else
        {
            dialog.CloseDialogueBox();
        }
    }
}
