using UnityEngine;

/// <summary>
/// Keeps the score and the game-over state that the bird, the columns and the column pool share.
/// </summary>
public class GameControl : MonoBehaviour
{

    public static GameControl instance;         //The scene's GameControl, reached by the other scripts.
    public GameObject gameoverpanel;            //Game-over panel, hidden until the bird shows it.
    public bool gameOver = false;               //Is the game over? The column pool stops placing columns.
    public bool dead = false;                   //The bird takes no more taps once this is true.
    public bool brdcheck = false;               //Set by the bird when it hits another "bird".
    public int score = 0;                       //Points scored so far.

    void Awake()
    {
        instance = this;
    }

    public void BirdScored()
    {
        //The bird can't score once the game is over.
        if (gameOver)
        {
            return;
        }
        score++;
    }

    public void BirdDied()
    {
        gameOver = true;
        dead = true;
    }
}
