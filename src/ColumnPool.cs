using UnityEngine;


/// <summary>
/// Recycles a fixed set of columns by moving the oldest to the spawn point instead of instantiating
/// new ones.
/// </summary>
public class ColumnPool : MonoBehaviour
{

    public int columnPoolSize = 5;
    public GameObject[] columnPrefab;
    public float spawnRate = 3f;
    public float columnMin = -1f;
    public float columnMax = 3.5f;

    private GameObject[] columns;
    private Vector2 objectPoolPosition = new Vector2(-15f, -25f);
    private int currentColumn = 0;
    private float timeSinceLastSpawned;
    private float spawnXPosition = 10f;
    private float increse_time = 80f;

    void Start()
    {

        timeSinceLastSpawned = 0f;
        columns = new GameObject[columnPoolSize];
        for (int i = 0; i < columnPoolSize; i++)
        {
            // Each slot gets a random prefab once, so the mix never changes during play. Columns
            // start parked off screen.
            columns[i] = Instantiate(columnPrefab[Random.Range(0,columnPrefab.Length)], objectPoolPosition, Quaternion.identity);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Time.timeSinceLevelLoad counts from this scene's load, so a restart ramps up again. The
        // rate drops by 0.2s at 80s, then every 50s (3 → 2.8 → 2.6 …), and stops once it is no
        // longer above 2.
        if (Time.timeSinceLevelLoad > increse_time)
        {
            if (spawnRate > 2f)
            {
                spawnRate -= .2f;
                increse_time += 50;
            }
        }
        timeSinceLastSpawned += Time.deltaTime;

        if (GameControl.instance.gameOver == false && timeSinceLastSpawned >= spawnRate)
        {

            // The counter resets to zero rather than subtracting spawnRate, so any overshoot past
            // the interval is dropped.
            timeSinceLastSpawned = 0f;

            //Set a random y position for the column
            float spawnYPosition = Random.Range(columnMin, columnMax);

            //...then set the current column to that position.
            columns[currentColumn].transform.position = new Vector2(spawnXPosition, spawnYPosition);
            //A column that scored switched its trigger off, so it scores again once moved.
            columns[currentColumn].GetComponent<BoxCollider2D>().enabled = true;

            // Round robin over the pool. With 5 columns at 3s spacing, each column is moved again
            // after 15s, so it must have scrolled off screen by then.
            currentColumn++;

            if (currentColumn >= columnPoolSize)
            {

                currentColumn = 0;
            }
        }


    }
}
