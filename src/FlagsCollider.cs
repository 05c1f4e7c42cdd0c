using UnityEngine;

/// <summary>
/// Counts collected flags and ends the level once the shared counter in GamePlayUi reaches zero.
/// </summary>
public class FlagsCollider : MonoBehaviour
{
    GamePlayUi GPUI;
    bool CanComplete = true;


    // Start is called before the first frame update
    void Start()
    {
        GPUI = FindObjectOfType<GamePlayUi>();
    }

    // Update is called once per frame
    void Update()
    {
        // CanComplete makes LevelComplete run once, not every frame after the counter hits zero.
        if (GPUI.FlagsCounter <= 0 && CanComplete)
        {
            CanComplete = false;

            GPUI.LevelComplete();
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        // Only objects tagged exactly "FlagsConut" count; the flag is hidden so it cannot be
        // counted twice.
        if (col.gameObject.tag == "FlagsConut")
        {
            col.gameObject.SetActive(false);
            GPUI.FlagsCounter--;
        }
    }
}
