using UnityEngine;

/// <summary>
/// Healing zone: any object tagged "Player" inside it is held at full health.
/// </summary>
public class OnTrigger : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerStay(Collider col)
    {
        if (col.gameObject.transform.tag == "Player")
        {
            // Runs every physics step while inside, so health stays at 100 as long as the player
            // remains.
            FindObjectOfType<HealthText>().healthGui = 100;
            FindObjectOfType<FPSPlayer>().hitPoints = FindObjectOfType<HealthText>().healthGui;
        }
    }
}
