/*
 * Handles the player car's contacts during a level. Triggers save a checkpoint, pass the level,
 * collect coins or open a revive panel, and solid "Damage" hits fail the level outright. While the
 * panel is open, Update drains the revive button's fill as a countdown and fails the level once
 * when it runs out. Accepting the revive moves the car back to the saved checkpoint and holds its
 * brakes for four seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayScript : MonoBehaviour
{
    public GameObject ResetPosition;

    public AudioClip PassSound;
    public GameObject Pan;
    public GameObject RevivePannel;
    public GameObject ReviveButton;

    public Vector3 Forceval;
    bool reviveCheck;

    // Start is called before the first frame update
    void Start()
    {
        // Set here, so any value entered in the inspector is replaced at start.
        Forceval = new Vector3(-20f, 20f, 5f);
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame takes 0.001 off while the fill is above 0.1, so a full fill of 1.0 needs
        // about 900 frames (15 seconds at 60 fps) to drop below 0.1. The speed therefore depends
        // on frame rate.
        if (ReviveButton.GetComponent<Image>().fillAmount > 0.1f && RevivePannel.activeSelf)
        {
            ReviveButton.GetComponent<Image>().fillAmount -= 0.001f;
            // reviveCheck makes the timeout fail the level only once, and not after a hit failed it.
            if(ReviveButton.GetComponent<Image>().fillAmount < 0.1f && !reviveCheck && !_UIController.LvlFail)
            {
                ManageFillImage();
            }
        }
    }

    public void OnReviveCalled()
    {
        RevivePannel.SetActive(false);
        AdsManager.ShowGameStateAd(eGameStates.INCENTIVE);
        // The car returns to the pose last copied from a "Ball" trigger, and full brake and
        // handbrake keep it still until Release runs.
        gameplayController.instance.SelectedCar.transform.position = ResetPosition.transform.position;
        gameplayController.instance.SelectedCar.transform.rotation = ResetPosition.transform.rotation;
        gameplayController.instance.SelectedCar.GetComponent<RCC_CarControllerV3>().brake = 1f;
        gameplayController.instance.SelectedCar.GetComponent<RCC_CarControllerV3>().speed = 0.01f;
        gameplayController.instance.SelectedCar.GetComponent<RCC_CarControllerV3>().handbrakeInput = 1f;
        // Release is called by name, so renaming it silently stops the brakes from being freed.
        Invoke("Release", 4f);
    }

    public void Release()
    {
        gameplayController.instance.SelectedCar.GetComponent<RCC_CarControllerV3>().brake = 0f;
        gameplayController.instance.SelectedCar.GetComponent<RCC_CarControllerV3>().handbrakeInput = 0f;
    }

    void ManageFillImage()
    {
        reviveCheck = true;
        RevivePannel.SetActive(false);
        _EventManager.OnLevelFailed.Invoke();
    }
    private  void OnCollisionEnter(Collision col)
    {
        print(col.gameObject.tag);
        // A solid "Damage" collision fails the level at once, while a "Damage" trigger only opens
        // the revive panel. A level already failed is not failed again by a further contact.
        if (col.collider.tag == "Damage" && !_UIController.LvlFail)
        {
            _EventManager.OnLevelFailed.Invoke();
        }
        if (col.gameObject.tag == "Blue")
        {
            // The impulse goes to the parent's Rigidbody, so a "Blue" collider must have a parent
            // that carries one.
            Transform parentObject = col.collider.transform.parent;
            parentObject.gameObject.GetComponent<Rigidbody>().AddForce(Forceval, ForceMode.Impulse);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        print(other.gameObject.tag);
        if (other.tag == "Ball")
        {
            print("Psition Saved");
            ResetPosition.transform.position = other.gameObject.transform.position;
            ResetPosition.transform.rotation = other.gameObject.transform.rotation;
        }


        if (other.tag == "Pass")
        {
            Pan.SetActive(false);
            _EventManager.OnLevelPassed.Invoke();
        }
        if(other.tag == "Damage")
        {
            RevivePannel.SetActive(true);
        }
        if (other.tag == "Coins")
        {
            // Deactivating the coin stops it from triggering again, so each coin adds one.
            other.gameObject.SetActive(false);
            _DataManager.Instance.Coins++;
            Invoke("Fade", .5f);
        }
    }

    public void Fade()
    {

    }
}
