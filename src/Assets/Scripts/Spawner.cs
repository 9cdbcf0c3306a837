/*
 * Keeps a stream of bubbles moving along one row. Start spawns one at (xpos, ypos) with horizontal
 * velocity bubbleSpeed. Each frame, a new one spawns once the latest has moved spawnDistance units
 * from the spawner.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{

    [SerializeField] GameObject bubblePrefab;
    private Rigidbody2D rb; 

    public float xpos;
    public float ypos;
    public float spawnDistance = 7f;       
    public float bubbleSpeed;


    public void Start()
    {

       rb = FindObjectOfType<Rigidbody2D>();
        SpawnBubble();
    }

    void SpawnBubble()
    {
        Vector3 pos = new Vector3(xpos,ypos);
        // After this line, bubblePrefab refers to the newest clone. Later Instantiate calls copy
        // that clone, and the distance check in Update tracks it.
        bubblePrefab = Instantiate(bubblePrefab, pos , Quaternion.identity);
        bubblePrefab.GetComponent<Rigidbody2D>().velocity = new Vector2(bubbleSpeed,0);
    }

    public void Update()
    {
           if(Vector3.Distance(transform.position, bubblePrefab.transform.position) >= spawnDistance)
            SpawnBubble();

    }
}
