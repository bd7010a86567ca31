/*
 * Tracks one side mission at a time. GetMission sets a random target and reward for id 1 (collect
 * objects) or id 2 (defeat animals). Update shows progress each frame, and once the count reaches
 * the target, SetMission pays the reward into GameManager's XP and currency and clears the
 * mission. objectCurrent and killCurrent are public and are not increased in this class. Id 0
 * means no mission, and id 3 sets no goal, so it never completes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class MissionManager : MonoBehaviour
{

    public int myMisId;
    public int objectMax;
    public int objectCurrent;
    public int killMax;
    public int killCurrent;
    public int misCount;
    public Text misText;
    public Text misProgress;
    public Text misCountText;
    /// <summary>
    /// Set by Update just before calling SetMission, which pays out and resets it; SetMission does
    /// nothing while it is false.
    /// </summary>
    bool misCopmlite;
    public GameObject misWindow;
    public GameObject misBtn;

    // Start is called before the first frame update
    void Start()
    {
        misText.text = "Mission doesn't exist";
        misProgress.text = "?/?";
        misCountText.text = "0";
    }

    // Update is called once per frame
    void Update()
    {

        // The test uses >=, so overshooting the target also completes the mission.
        if (myMisId == 1 && misCopmlite == false)
        {

            misProgress.text = objectCurrent.ToString() + "/" + objectMax.ToString();
            if (objectCurrent >= objectMax)
            {
                misCopmlite = true;



                SetMission();
            }

        }

        if (myMisId == 2 && misCopmlite == false)
        {

            misProgress.text = killCurrent.ToString() + "/" + killMax.ToString();

            if (killCurrent >= killMax)
            {
                misCopmlite = true;


                SetMission();
            }

        }




    }

    /// <summary>
    /// Adds the reward misCount to both XP and currency through a GameManager on the same object,
    /// and zeroes only the finished mission type's counters.
    /// </summary>
    public void SetMission()
    {
        if (misCopmlite == true)
        {
            if (myMisId == 1)
            {

                objectCurrent = 0;
                objectMax = 0;
            }
            else if (myMisId == 2)
            {
                killCurrent = 0;
                killMax = 0;
            }
            else if (myMisId == 3)
            {

            }
            GetComponent<GameManager>().playerInfo.XP += misCount;
            GetComponent<GameManager>().playerInfo.xpCurrency += misCount;
            misText.text = "No task";
            misProgress.text = "?/?";
            misCountText.text = "0";
            myMisId = 0;
            misCopmlite = false;

        }

    }



    /// <summary>
    /// Plays the activation sound through the PlayerController on the object named GameManager. Id
    /// 1 targets 5 to 10 objects (Random.Range's int maximum is exclusive) at 100 each, so 7
    /// objects pay 700. Id 2 targets 1 to 5 kills at 125 each. Id 0 clears both counters.
    /// </summary>
    public void GetMission(int id, string animalName)
    {
        GameObject.Find("GameManager").GetComponent<PlayerController>().SoundPlay("soundMissionActive");
        myMisId = id;
        if (myMisId != 0)
        {
            if (myMisId == 1)
            {
                objectMax = UnityEngine.Random.Range(5, 11);
                misCount = objectMax * 100;
                misText.text = "Collected " + objectMax.ToString() + " objects";
                misCountText.text = misCount.ToString();
            }
            else if (myMisId == 2)
            {
                killMax = UnityEngine.Random.Range(1, 6);
                misCount = killMax * 125;
                misText.text = "Defent " + killMax.ToString() + " " + animalName;
                misCountText.text = misCount.ToString();
            }
            else if (myMisId == 3)
            {
            }

        }
        else
        {
            killCurrent = 0;
            objectCurrent = 0;
        }

        // Opens the mission window and hides the button for every id, including 0.
        misWindow.SetActive(true);
        misBtn.SetActive(false);


    }


}
