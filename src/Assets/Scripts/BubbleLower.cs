/*
 * Lower-strand bubble the player fills in. It starts as a hidden blank. While inside the input
 * window, it takes a pressed letter key and compares it with the upper bubble's letter held by the
 * game manager. A complementary pair plays a success clip, shows a matched sprite and adds to the
 * score. Any other letter plays an error clip, shows a wrong sprite and subtracts from the score.
 * A bubble still hidden when it passes x = 1.5 counts as a miss.
 */
using UnityEngine;

public class BubbleLower : MonoBehaviour
{
   private SpriteRenderer spriteRenderer;
   public AudioSource audioSource;
   public AudioClip[] audioClips;
   private MyGameManager gameManager;
   public Sprite[] sprites; 
   public bool isAccessible = false;
   public float inputStartCoordinate;
   public float inputStopCoordinate;

   public  string type;

   

   private void Awake() 
   { 
       gameManager = FindObjectOfType<MyGameManager>();
       audioSource = GetComponent<AudioSource>();
       // The "hidden" value gates both key input and the miss check in Update. Once it changes to
       // a letter or "failed", later frames skip both.
       type = "hidden";
       spriteRenderer = GetComponent<SpriteRenderer>();
       spriteRenderer.sprite = sprites[0];
   }

   private void OnBecameInvisible() 
   {
       Destroy(gameObject);    
   }

   /// <summary>
   /// While inside the window, this publishes only the object. lowerType is written to the manager
   /// only once a key is pressed.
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
           gameManager.LowerBubble = gameObject;
        }
        
   }
    
    // Update is called once per frame
    void Update()
    {
        BeAccessed();
        
        if(isAccessible)
        { 
        InputLetters();
        }

        // The bound is strict. A bubble that gets past it with no input loses score once, then
        // switches to "failed" so the check does not repeat. It plays clip 8 and shows sprite 9.
        if(transform.position.x > 1.5 && type == "hidden")
        {
            gameManager.SubstractfromScore();
            type = "failed";
            audioSource.clip = audioClips[8];
            audioSource.Play();
            spriteRenderer.sprite = sprites[9];
        }

    }

       public void InputLetters() 
       {
       // The letter checks below are separate ifs, not else-if. If several letter keys go down in
       // the same frame, each is handled in turn and the last one sets type.
       if(Input.anyKeyDown && type == "hidden" && Input.inputString != "")
       { 
           
           // Each branch uses an even clip for a match and the next odd clip for a mismatch: T
           // 0/1, A 2/3, G 4/5, C 6/7. For example, pressing T over an upper A plays clip 0 and
           // shows sprite 4.
           if(Input.GetKeyDown(KeyCode.T))
           {
               type = "T"; 
               gameManager.lowerType = type;
               if(gameManager.upperType == "A")
               {
                audioSource.clip = audioClips[0];
                audioSource.Play();
                spriteRenderer.sprite = sprites[4];
                gameManager.AddToScore();
               }

               else
               {
                  audioSource.clip = audioClips[1];
                  audioSource.Play();
                  spriteRenderer.sprite = sprites[3];
                 gameManager.SubstractfromScore();

               }
           }
           if(Input.GetKeyDown(KeyCode.A))
           {
               type = "A"; 
               gameManager.lowerType = type;
                if(gameManager.upperType == "T")
               {
                audioSource.clip = audioClips[2];
                audioSource.Play();
                spriteRenderer.sprite = sprites[2];
                gameManager.AddToScore();
               }

               else
               {
                  audioSource.clip = audioClips[3];
                  audioSource.Play();
                  spriteRenderer.sprite = sprites[1];
                 gameManager.SubstractfromScore();

               }
           }
           if(Input.GetKeyDown(KeyCode.G))
           {
               type = "G"; 
               gameManager.lowerType = type;
                if(gameManager.upperType == "C")
               {
                audioSource.clip = audioClips[4];
                audioSource.Play();
                spriteRenderer.sprite = sprites[8];
                gameManager.AddToScore();
               }

               else
               {
                  audioSource.clip = audioClips[5];
                  audioSource.Play();
                  spriteRenderer.sprite = sprites[7];
                 gameManager.SubstractfromScore();

               }
           }
           if(Input.GetKeyDown(KeyCode.C))
           {
               type = "C"; 
               gameManager.lowerType = type;
               if(gameManager.upperType == "G")
               {
                audioSource.clip = audioClips[6];
                audioSource.Play();
                spriteRenderer.sprite = sprites[6];
                gameManager.AddToScore();
               }

               else
               {
                  audioSource.clip = audioClips[7];
                  audioSource.Play();
                  spriteRenderer.sprite = sprites[5];
                 gameManager.SubstractfromScore();

               }
           }
       }
       }
}
