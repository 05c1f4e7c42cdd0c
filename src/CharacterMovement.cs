using UnityEngine;

/// <summary>
/// Eases toward Target each frame.
/// </summary>
public class CharacterMovement : MonoBehaviour
{
    public Transform Target;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves 3% of the remaining distance per frame, so the speed depends on the frame rate.
        transform.position = Vector3.Lerp(transform.position, Target.position, 0.03f);
    }
}
