/*
 * Something the player can use with E while it is the player's current interactable.
 */
public interface IIteractable
{
    void Interact(PlayerMovment player);
}
