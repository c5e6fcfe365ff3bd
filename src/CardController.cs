using UnityEngine;

/// <summary>
/// Caches the Card on the same object; the click check is empty and does nothing yet.
/// </summary>
public class CardController : MonoBehaviour {
    private Card card;

    // Use this for initialization
    void Start () {
        card = GetComponent< Card >();
    }

    // Update is called once per frame
    void Update () {

        if (Input.GetMouseButtonDown(0))
        {
        }
    }
}
