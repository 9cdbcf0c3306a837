/*
 * Shows map art that tracks the game level. It manages a set of human objects, one shown at a
 * time, and pairs of light objects. Awake hides everything and shows the first human, plus the
 * first light when the scene is the main game level. The game manager then calls SpawnSprite when
 * the level changes. Each case from 1 to 4 hides every object, then activates human level−1 and
 * lights 2·(level−1) and 2·(level−1)+1.
 */
using UnityEngine;

public class MapSpriteEditor : MonoBehaviour
{

    private MyGameManager gameManager;
    private bool isDisabled = true;
    public GameObject[] HumanObjects;
    public GameObject[] LightObjects;
    /// <summary>
    /// Needs a MyGameManager in the scene and at least one HumanObjects entry, because index 0 is
    /// read without a length check.
    /// </summary>
    public void Awake() {
       gameManager = FindObjectOfType<MyGameManager>();
       for (int i = 0; i < HumanObjects.Length; i++) {
        HumanObjects[i].SetActive(false);
    }

      for (int i = 0; i < LightObjects.Length; i++) {
        LightObjects[i].SetActive(false);
    }

    HumanObjects[0].SetActive(true);

    // This compares against the manager's currentSceneName, which MyGameManager assigns only in
    // its Start.
    if(gameManager.currentSceneName == gameManager.gameLevelName)
        LightObjects[0].SetActive(true);

    
    }

    /// <summary>
    /// Level 0 and values above 4 match no case, so the objects keep their current state. For
    /// example, level 3 shows HumanObjects[2] plus LightObjects[4] and [5].
    /// </summary>
    public void SpawnSprite() {
      switch(gameManager.currentLevel)
      {
          // Each case first clears both arrays, so only the chosen human and its two lights stay
          // on.
          case 1:
            for (int i = 0; i < HumanObjects.Length; i++)
             {
                HumanObjects[i].SetActive(false);
             }

              for (int i = 0; i < LightObjects.Length; i++) 
              {
                LightObjects[i].SetActive(false);
              }

           HumanObjects[0].SetActive(true);
           LightObjects[0].SetActive(true);
           LightObjects[1].SetActive(true);
           
           break;

           case 2:
            for (int i = 0; i < HumanObjects.Length; i++)
             {
                HumanObjects[i].SetActive(false);
             }

              for (int i = 0; i < LightObjects.Length; i++) 
              {
                LightObjects[i].SetActive(false);
              }

              HumanObjects[1].SetActive(true);
              LightObjects[2].SetActive(true);
              LightObjects[3].SetActive(true);

              Debug.Log("Rendered second sprite");

              break;

           case 3:
            for (int i = 0; i < HumanObjects.Length; i++)
             {
                HumanObjects[i].SetActive(false);
             }

              for (int i = 0; i < LightObjects.Length; i++) 
              {
                LightObjects[i].SetActive(false);
              }

              HumanObjects[2].SetActive(true);
              LightObjects[4].SetActive(true);
              LightObjects[5].SetActive(true);

              Debug.Log("Rendered second sprite");

              break;

               case 4:
            for (int i = 0; i < HumanObjects.Length; i++)
             {
                HumanObjects[i].SetActive(false);
             }

              for (int i = 0; i < LightObjects.Length; i++) 
              {
                LightObjects[i].SetActive(false);
              }

              HumanObjects[3].SetActive(true);
              LightObjects[6].SetActive(true);
              LightObjects[7].SetActive(true);

              Debug.Log("Rendered second sprite");

              break;
           
      }
    }
}
