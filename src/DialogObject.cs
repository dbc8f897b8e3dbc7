/*
 * An asset holding dialogue lines and optional answer choices. HasResponses is true only for a
 * non-null, non-empty response array.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DialogObject", menuName = "DialogObject")]
public class DialogObject : ScriptableObject
{
    [SerializeField]
    [TextArea]
    private string[] dialogue;

    [SerializeField]
    private Response[] responses;
    
    public bool HasResponses => Responses != null && Responses.Length > 0;
    public string[] Dialogue { get { return dialogue; } }
    public Response[] Responses { get { return responses; } }

}
