using UnityEngine;

/// <summary>
/// Takes the player out of the car by hiding the driving controls.
/// </summary>
public class GameControl : MonoBehaviour
{
    public GameObject TPCPanel;

    public void GetOutVehicle()
    {
        TPCPanel.gameObject.SetActive(false);
    }
}
