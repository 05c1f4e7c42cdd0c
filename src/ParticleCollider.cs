using UnityEngine;

/// <summary>
/// Trigger that checks entering objects for CharacterDamage.
/// </summary>
public class ParticleCollider : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
         
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    void OnTriggerEnter( Collider other )
    {
        // The branch is empty, so a hit currently has no effect.
        if ( other.gameObject.GetComponent<CharacterDamage>() )
        {
        }
    }
}
