using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Player bird that flaps on tap and dies on contact with "enemy" or "bird" tagged colliders.
/// </summary>
public class Bird : MonoBehaviour {

    public float upForce;                       //Upward force of the "flap".
    public bool isDead = false;                 //Has the player collided with a wall?
    private Animator anim;                      //Reference to the Animator component.
    private Rigidbody2D rb2d;                   //Holds a reference to the Rigidbody2D component of the bird.
    public GameObject hitprefabs;

    void Start()
    {
        
        //Get reference to the Animator component attached to this GameObject.
        anim = GetComponent<Animator>();
        rb2d = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {

        //Don't allow control if the bird has died.
        if (GameObject.Find("GameControl").GetComponent<GameControl>().dead == false && isDead == false)
        {
            // Reached only while both GameControl.dead and isDead are false. Mouse button 0 also
            // registers a screen tap on Android.
            if (Input.GetMouseButtonDown(0))
            {

                //...tell the animator about it and then...
                anim.SetTrigger("fly");


                //...zero out the birds current y velocity before...
                rb2d.velocity = Vector2.zero;
                //..giving the bird some upward force.
                rb2d.AddForce(new Vector2(0, upForce));

            }
        }
    }

    //OnCollisionEnter2D will to be called when the bird's collider hits another collider.
    void OnCollisionEnter2D(Collision2D other)
    {
        // A game already over is not ended again by a later contact.
        if (other.gameObject.tag == "enemy" && GameControl.instance.gameOver == false)
        {
            // Order of timed steps: the hit effect is removed at 0.6s, the interstitial at 1.5s,
            // and the game freezes at 2.5s.
            rb2d.freezeRotation = false;
            //Zero out the bird's velocity...
            rb2d.velocity = Vector2.zero;
            //..and set isDead to true.

            isDead = true;
            anim.SetTrigger("die");
            GameControl.instance.BirdDied();
            StartCoroutine(hitpref());
            StartCoroutine(deathtime());
            GameObject.Find("GameControl").GetComponent<GameControl>().gameoverpanel.SetActive(true);
            StartCoroutine(caladds());
        
           
        }
        if(other.gameObject.tag=="bird" && isDead == false)
        {
            // This death skips BirdDied, the game-over panel and the ad; it sets brdcheck and
            // vibrates instead.
            GameObject.Find("SoundManager").GetComponent<SoundManager>().hitingclip();
            rb2d.velocity = Vector2.zero;
            //..and set isDead to true.
            isDead = true;
            anim.SetTrigger("die");
            GameObject.Find("GameControl").GetComponent<GameControl>().brdcheck = true;
            Handheld.Vibrate();
           
        }
        if (other.gameObject.tag == "ok")
        {


            Debug.Log("iner");
        }
    }

    IEnumerator caladds()
    {
        // WaitForSeconds uses scaled time. 1.5s must stay below the 2.5s freeze in deathtime, or
        // this coroutine would never resume.
        yield return new WaitForSeconds(1.5f);
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showInterstitialAd();
       
    }

    IEnumerator hitpref()
    {
        GameObject tm = Instantiate(hitprefabs, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.6f);

        Destroy(tm);
    }

    IEnumerator deathtime()
    {

        yield return new WaitForSeconds(2.5f);

        // From here on, anything waiting on scaled time stays paused until timeScale is raised
        // again.
        Time.timeScale = 0;
    }

    void OnCollisionExit2D(Collision2D col)
    {
        // Separating from an enemy also counts as death and calls BirdDied again after the enter
        // handler.
        if (col.gameObject.tag == "enemy")
        {
            //Zero out the bird's velocity...
            rb2d.velocity = Vector2.zero;
            //..and set isDead to true.
            isDead = true;
            anim.SetTrigger("die");
            GameControl.instance.BirdDied();
        }

       
    }




}
