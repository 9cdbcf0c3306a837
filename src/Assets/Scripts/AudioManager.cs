/*
 * Keeps one AudioManager object alive across scene loads. On Awake, a second copy destroys itself,
 * and the first copy is marked to survive later loads.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private void Awake() 
    {
        SetUpSingleton();
    }

    private void SetUpSingleton() 
    {
         
            if (FindObjectsOfType(GetType()).Length > 1)
            {
                Destroy(gameObject);
            }
            else
            {
                DontDestroyOnLoad(gameObject);
            }     
    }
}
