/*
 * Makes an object a dialogue source that the player can use while standing in its trigger.
 * Entering the trigger registers this object as the player's current interactable. Leaving clears
 * it only if it is still this one. Interact first passes any response events on the same object to
 * the dialog, then shows the DialogObject, which UpdateDialogueObject can swap.
 */
using UnityEngine;

public class DialogActivator : MonoBehaviour, IIteractable
{
    [SerializeField] private DialogObject dialogObject;   // buna istediğim dialogObjesi getiriliçek

    public void UpdateDialogueObject(DialogObject dialogObject)
    {
        this.dialogObject = dialogObject;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && other.TryGetComponent(out PlayerMovment player))
        {
            player.IIteractable = this;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (!other.CompareTag("Player")) return;

        if (other.TryGetComponent(out PlayerMovment player))
        {
            if (player.IIteractable is DialogActivator dialogActivator)
            {
                // The identity check keeps leaving one zone from clearing an activator the player
                // has already entered.
                if (dialogActivator == this)
                {
                    player.IIteractable = null;
                }
            }
        }
    }

    public void Interact(PlayerMovment player)
    {
        if(TryGetComponent(out DialogueResponseEvents dialogueResponseEvents))
        {
            player.Dialog.AddResponseEvents(dialogueResponseEvents.Events);
        }
        player.Dialog.ShowDialogue(dialogObject);
    }
}
