using UnityEngine;

/// <summary>
/// The store screen; MenuManager hides its dialogue panel when the store opens.
/// </summary>
public class StoreManager : MonoBehaviour
{
    public GameObject _DialoguePanel;
}
