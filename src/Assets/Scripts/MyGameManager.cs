/*
 * Central state for score, level and game speed, shared with the bubbles, the map art and the
 * scene loader. Bubbles write the current upper and lower letters and objects here and call
 * AddToScore or SubstractfromScore. In the main game level, every third point raises the level and
 * every miss lowers it. LevelIncrease turns the level into a Time.timeScale and refreshes the map
 * art. In the tutorial scene, points only count toward returning to the menu at 10, and misses
 * only log a message.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyGameManager : MonoBehaviour
{
    public float timeFactor = 1f;

    void Start()
    {

        currentSceneName = levelManager.getScene();

        if(currentSceneName != tutorialLevelName && currentSceneName != gameLevelName){Debug.LogWarning("SCENES GOT MESSED UP");} 

        // The score is shown before currentScore is reset to 0 below, so the first text reflects
        // the serialized value.
        DisplayScore(currentScore);
        
        MapSpriteEditor = FindObjectOfType<MapSpriteEditor>();

        // Start resets to level 1 and calls LevelIncrease. In either scene, this sets timeScale to
        // 1.25 and shows the first map art.
        currentLevel = 1;
        currentScore = 0;
        Debug.Log("Current Level " + currentLevel);
        Debug.Log("Current Score " + currentScore);
        LevelIncrease();
    
    }

    public string tutorialLevelName = "Tutorial";
    public string gameLevelName = "SampleScene";

    public string currentSceneName= "";
    public LevelManager levelManager;
    public Text scoreText;
    public MapSpriteEditor MapSpriteEditor;

    public GameObject UpperBubble;

    public GameObject LowerBubble;  

    public string upperType;
    public string lowerType;
    public Spawner upperSpawner;
    public Spawner lowerSpawner;
    public int currentScore;
    public int currentLevel;
    public int currentLives;
    float currentSpeed;

    public void AddToScore(){
        if(currentSceneName == gameLevelName)
        {
           currentScore = currentScore + 1;
           // The counter holds matches, and the displayed score is ten per match. For example, 7
           // matches shows "Score: 0070".
           DisplayScore(currentScore*10);
            Debug.Log(currentScore);
            // The level rises on every third match counted since Start (matches 3, 6, 9 and so
            // on). Misses lower the level but do not reset this counter.
            if(currentScore%3==0)
            {
               currentLevel = currentLevel + 1;
                LevelIncrease();
               Debug.LogWarning("Current level" + currentLevel);
            }
        }

        else if (currentSceneName == tutorialLevelName)
        {
            currentScore+=1;
        DisplayScore(currentScore*10);

        if (currentScore == 10)
        levelManager.LoadScene("menu");
        }
       
       
    }

    public void SubstractfromScore()
    {
        if(currentSceneName == gameLevelName)
        {
            // Each miss drops one level regardless of score. At level 1 a miss reaches 0, which
            // LevelIncrease treats as game over.
            currentLevel = currentLevel - 1;
        Debug.LogWarning(currentLevel);
        if(currentLevel == 0) 
        {     
            Debug.LogWarning("CURRENT LEVEL: " + currentLevel + ", YOU LOST"); 
            LevelIncrease();
        }
        }

        else if (currentSceneName == tutorialLevelName)
        {
            Debug.LogWarning("That's where you would lose points/levels if it wasn't for the tutorial");
        }

        

    }

    private void LoadGameOverLevel()
    {
        levelManager.LoadScene("GameOver");
    }

    public void DisplayScore(int score)
    {  
       // The "0000" format pads to four digits, so 50 becomes 0050. Larger values simply grow
       // wider.
       scoreText.text = "Score: " + score.ToString("0000"); 
    }

    public void LevelIncrease(){

        // This local shadows the currentSpeed field. The comparisons below read the field through
        // this.currentSpeed.
        float currentSpeed = 0f; 

        if(currentSceneName == gameLevelName)
        {
            // Negative levels are clamped to 0 and the method returns with no other change.
            if(currentLevel < 0)
            {
                currentLevel = 0;
                return;
            }
        
        switch(currentLevel)
        {
            // At level 0, timeScale drops to 0.1 and SpawnSprite finds no matching case. Invoke
            // counts scaled time, so the game-over scene loads after about one real second.
            case 0:
               currentSpeed = 0.1f;
               Time.timeScale = currentSpeed;
               MapSpriteEditor.SpawnSprite();
               Invoke("LoadGameOverLevel",0.1f);
               break;
            case 1:
               currentSpeed = 1.25f;
               // Time.timeScale is written only when the field is below this level's speed.
               // Otherwise the speed is stored in the field instead.
               if(this.currentSpeed < currentSpeed)
               Time.timeScale = currentSpeed;
               else
               {
                   this.currentSpeed = currentSpeed;
               }
               MapSpriteEditor.SpawnSprite();
               break;
            case 2:
               currentSpeed = 1.75f;
               if(this.currentSpeed < currentSpeed)
               Time.timeScale = currentSpeed;
               else
               {
                   this.currentSpeed = currentSpeed;
               }
               MapSpriteEditor.SpawnSprite();
               break;
            case 3:
               currentSpeed = 2f;
               if(this.currentSpeed < currentSpeed)
               Time.timeScale = currentSpeed;
               else
               {
                   this.currentSpeed = currentSpeed;
               }
               MapSpriteEditor.SpawnSprite();
               break; 
             case 4:
               currentSpeed = 2.5f;
               if(this.currentSpeed < currentSpeed)
               Time.timeScale = currentSpeed;
               else
               {
                   this.currentSpeed = currentSpeed;
               }
               MapSpriteEditor.SpawnSprite();
               break;
            default:
               // Levels above 4 are clamped back to 4, with no change to speed or map art.
               if(currentLevel > 4)
               currentLevel = 4;
               break;    
               
                           
        }
        }
        
       else if (currentSceneName == tutorialLevelName)
        {
            // The tutorial always runs at 1.25, whatever the level.
            currentSpeed = 1.25f;
            Time.timeScale = currentSpeed;
            MapSpriteEditor.SpawnSprite();
        }
    }

    
}
