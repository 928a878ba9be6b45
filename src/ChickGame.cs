/*
 * Runs a tap-counting minigame: each new tap or click spawns an egg prefab at the touched world
 * point, drops the chick just above it and starts it hopping, while the score and a stored best
 * score are refreshed every frame. Update reads input, raycasts for an object named "back", and
 * otherwise handles scoring, the Escape key and new taps, starting the Hop and GoBack coroutines.
 * The isBack flag links them: once set, Update does no more work, so GoBack can run through to the
 * scene change.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using JigsawPro;
using Umeng;

public class ChickGame : MonoBehaviour
{
    public GameObject ChickObj;
    /// <summary>
    /// Touch count from the previous frame. A new egg appears only when this was 0, so a held
    /// finger counts once; mouse clicks leave it at 0 and count on every press.
    /// </summary>
    int lastTouchCount;
    bool lastBackKey;

    public Text countText;
    public Text BestCount;
    int count = 0;
    /// <summary>
    /// Once true, Update returns immediately for the rest of the scene.
    /// </summary>
    bool isBack=false;


    void Start()
    {
        // Creates the best-score key with 0 on first run, so later GetInt comparisons read a
        // stored value.
        if (PlayerPrefs.HasKey("BestCounts"))
        {
            BestCount.text = PlayerPrefs.GetInt("BestCounts").ToString();
        }
        else
        {
            BestCount.text = "0";
            PlayerPrefs.SetInt("BestCounts", 0);
        }
        if (Config.sharedConfig.Channel == "xiaomi")
        {
            AdsInit.CloseBanner();
        }

    }


    // Update is called once per frame
    void Update()
    {
        if (isBack)
            return;
        Vector2 touchPosition = Vector2.zero;
        if (Input.touchCount > 0)
        {
            touchPosition = Input.GetTouch(0).position;
        }
        else if (Input.GetMouseButtonDown(0))
        {
            touchPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        Vector3 pos = Camera.allCameras[0].ScreenToWorldPoint(touchPosition);
        RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero);
        if (hit && hit.transform.gameObject.name == "back")
        {
            isBack = true;
            StartCoroutine(GoBack());
        }
        else
        {
            countText.text = count.ToString();
            // The best score is saved as soon as the running count passes it, not at the end of a
            // game.
            if (PlayerPrefs.GetInt("BestCounts") < count)
            {
                BestCount.text = count.ToString();
                PlayerPrefs.SetInt("BestCounts", count);
            }
            if (Input.GetKey(KeyCode.Escape))
            {
                if (!lastBackKey)
                {
                    isBack = true;
                    lastBackKey = true;
                    StartCoroutine(GoBack());
                    return;
                }
            }
            else
            {
                // Only reached while Escape is not held, so this clears the flag for the next
                // press.
                lastBackKey = Input.GetKey(KeyCode.Escape);
            }
            if (touchPosition != Vector2.zero && lastTouchCount == 0)
            {
                // Cancels a Hop still in progress, so the old sequence cannot keep moving the
                // chick from its new position.
                StopAllCoroutines();
                lastTouchCount = Input.touchCount;
                GameObject EggObj = Instantiate(Resources.Load("Prefabs/Egg")) as GameObject;

                AudioClips.instance.BlocksSFX("fong");
                iTween.Stop(ChickObj);
                GameObject.Find("chick").GetComponent<Animator>().SetBool("cry", false);
                EggObj.transform.position = new Vector3(pos.x, pos.y, 1);
                EggObj.transform.GetChild(0).localScale = new Vector3(100, 100, 100);
                // The chick appears 20 units above the egg. For example, a tap at world (300, 200)
                // puts the egg at (300, 200, 1) and the chick at (300, 220, 1).
                ChickObj.transform.position = new Vector3(pos.x, pos.y + 20, 1);
                count++;

                StartCoroutine("Hop");
            }
            lastTouchCount = Input.touchCount;
        }

    }

    IEnumerator Hop()
    {
        // Each MoveTo lasts 0.5 s and the next step waits 0.5 s, so each target is taken from
        // where the last move ended. From (300, 220) the chick goes to (300, 370), then (450,
        // 370), then (450, 220).
        yield return new WaitForSeconds(0.3f);
        float width = 150;
        Vector3 TargetPosition1 = new Vector3(ChickObj.transform.position.x, ChickObj.transform.position.y + width, 0);
        iTween.MoveTo(ChickObj, TargetPosition1, 0.5f);
        yield return new WaitForSeconds(0.5f);
        Vector3 TargetPosition2 = new Vector3(ChickObj.transform.position.x + width, ChickObj.transform.position.y , 0);
        iTween.MoveTo(ChickObj, TargetPosition2, 0.5f);
        yield return new WaitForSeconds(0.5f);
        Vector3 TargetPosition3 = new Vector3(ChickObj.transform.position.x, ChickObj.transform.position.y - width, 0);
        iTween.MoveTo(ChickObj, TargetPosition3, 0.5f);
        GameObject.Find("chick").GetComponent<Animator>().Play("cry");
        AudioClips.instance.BlocksSFX("crow2");
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("chick").GetComponent<Animator>().SetBool("cry", false);
    }

    public IEnumerator GoBack()
    {
        yield return new WaitForSeconds(0.5f);
        // Menu music is resumed only when not muted, before the menu scene loads.
        if (!AudioSources.instance.MusicAudioSource().mute)
        {
            AudioSources.instance.MusicAudioSource().Play();
        }
        SceneManager.LoadScene("menu");
        Umeng.Analytics.PageEnd("GameHappyChick");
    }
}
