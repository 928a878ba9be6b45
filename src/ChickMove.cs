/*
 * Moves a chick 1920 units left by tween once Move is called, playing a cheep at most every 2
 * seconds while its x is at or right of the "mark" object. It also reveals two leg sprites and
 * plays a crack sound when asked.
 */
using UnityEngine;
using JigsawPro;

public class ChickMove : MonoBehaviour
{

    float timeSpace = 0;
    bool isMoving = false;

    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        timeSpace += Time.deltaTime;
        if (timeSpace < 2 || !isMoving || gameObject.transform.position.x < GameObject.Find("mark").transform.position.x)
        {
            return;
        }
        timeSpace = 0;
        AudioClips.instance.BlocksSFX("cheep");
    }
    public void Move()
    {
        isMoving = true;
        // Starting at 2 lets the first cheep play on the next Update.
        timeSpace = 2;
        Vector3 TargetPosition1 = new Vector3(gameObject.transform.position.x - 1920, gameObject.transform.position.y,0);
        iTween.MoveTo(gameObject, TargetPosition1, 20.0f);
        // Destroyed after 10 s, before the 20 s tween finishes.
        Destroy(gameObject, 10);
    }

    public void ShowLeg()
    {
        // Leg sprites are the first two children of the first child.
        gameObject.transform.GetChild(0).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
        gameObject.transform.GetChild(0).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled = true;

    }
    public void EggBreak()
    {
        AudioClips.instance.BlocksSFX("crack");
    }
  
}
