/*
 * Upper-strand bubble. On Awake it picks one of four letters at random and shows that letter's
 * sprite. While its x lies inside the input window, it writes its letter and object to the game
 * manager every frame. Pressing the complementary key (T for A, A for T, C for G, G for C) swaps
 * it to a matched sprite. The lower bubble reads upperType from the manager to score the pair.
 */
using UnityEngine;

public class Bubble : MonoBehaviour
{
   private MyGameManager gameManager;
   private SpriteRenderer spriteRenderer;
   public Sprite[] sprites; 
   public bool isAccessible = false;
   public float inputStartCoordinate;
   public float inputStopCoordinate;
    
    public string type;
   private void Awake() 
   {
       gameManager = FindObjectOfType<MyGameManager>();
     // Random.Range with floats includes both ends, so each quarter of [0,1] maps to one letter.
     // For example, 0.6 falls in (0.5, 0.75] and gives G.
     float randType = Random.Range(0.0f,1.0f);
     
     if(randType <= 0.25f ) type = "A";
     else if(randType > 0.25f && randType <= 0.5f ) type = "T";
     else if(randType > 0.5f && randType <= 0.75f ) type = "G";
     else if(randType > 0.75f ) type = "C";

     spriteRenderer = GetComponent<SpriteRenderer>();

     // Even sprite indices hold the unmatched look (A 0, T 2, G 4, C 6). The odd index after each
     // one is used in Update once the bubble is matched.
     if(type == "A")
     {
        spriteRenderer.sprite = sprites[0];
     }
     else if (type == "T")
     {
         spriteRenderer.sprite = sprites[2];
     }

     else if (type == "C")
     {
         spriteRenderer.sprite = sprites[6];
     }
     else if (type == "G")
     {
        spriteRenderer.sprite = sprites[4];
     }  
  
   }

   private void OnBecameInvisible() 
   {
       Destroy(gameObject);    
   }

   /// <summary>
   /// This runs every frame, so a bubble that leaves the window stops being accessible. The manager
   /// keeps the last upperType written until another bubble overwrites it.
   /// </summary>
   private void BeAccessed()
   {  
       if(transform.position.x >= inputStartCoordinate && transform.position.x <= inputStopCoordinate)
       {
           isAccessible = true;
           
       }
        else
        {
            isAccessible = false;
        }

        if(isAccessible)
        {
            gameManager.upperType = this.type;
            gameManager.UpperBubble = gameObject;
        }
        
   }
    
    /// <summary>
    /// Accessibility is refreshed before the key check, so only a bubble inside the window this
    /// frame reacts to a key.
    /// </summary>
    void Update()
    {
        BeAccessed();

       if(isAccessible)
       {
           if (type == "A")
           {
            if(Input.GetKeyDown(KeyCode.T)) {spriteRenderer.sprite = sprites[1];}
           }

           else if (type == "T")
           {
            if(Input.GetKeyDown(KeyCode.A)){ spriteRenderer.sprite = sprites[3];}
           }

           else if (type == "G")
           {
             if(Input.GetKeyDown(KeyCode.C)){ spriteRenderer.sprite = sprites[5];}
           }

           else if (type == "C")
           {
              if(Input.GetKeyDown(KeyCode.G)){ spriteRenderer.sprite = sprites[7];}
           }
       }
            
             
        
    }
}
