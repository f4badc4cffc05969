/*
 * Runs a car selection and shop screen: Next, Previous and SetValue change currentCar, tween the
 * cars between the off-screen points and the centre point, and call CharacterToBuy to switch
 * between the Play button and the price and buy panel. The index arrays _Player, UnicornPrice and
 * isBuy line up, and ownership is written back to _DataManager.Instance.currentPlayer. BuyPlayer
 * pays with coins, and PurchaseCar and PurchaseAllCars grant cars without a coin check.
 * SpecsPannelShow fills the stat bars and in-app buttons for indices 0 to 3.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Firebase.Analytics;

public class PlayerSelection : MonoBehaviour
{
    /// <summary>
    /// Cars indexed by currentCar; the same index reads UnicornPrice and isBuy.
    /// </summary>
    public GameObject[] _Player;
    public Material[] _Material;
    public Transform cam;
  
    private int currentCar; 

    public Button PlayButton;
    public List<int> UnicornPrice;
    public Text PriceText;
    /// <summary>
    /// Ownership per car; once Start has run it may be the same array object as the data manager's
    /// currentPlayer.
    /// </summary>
    public bool[] isBuy;
    public GameObject Player;
  
    [Header("Transform Points")]
    public Transform OutLeft;
    public Transform Inner;
    public Transform OutRight;
    public Image Bar1, Bar2, Bar3, Bar4;

    public GameObject BuyPanel;
    public Text UnsufficientBalance;

 
    private bool PannelCheck = false;
    public AudioClip Zoom;
    public Text CoinsTxt;

    private Transform temp;

    public Button InApp1,InApp2, InApp3;
    public GameObject Store,CharacterSelection;
    void Awake()
    {

    }

    void Start()
    {
        // Resets the stored choice to 0 to match currentCar, which starts at 0.
        _DataManager.Instance.CurrentCarNo = 0;
        if (_DataManager.Instance.currentPlayer.Length != 0)
        {
            // Arrays are reference types, so this shares the stored array rather than copying it.
            isBuy = _DataManager.Instance.currentPlayer;
        }

        if (isBuy[currentCar] == true)
        {
            PriceText.text = "Owned";
            BuyPanel.SetActive(false);
        }

        _Player[currentCar].transform.DOMove(Inner.position, 0.75f);
        // With one Start call and a factor of deltaTime*0.25, the camera moves only a small
        // fraction of the way.
        cam.position = Vector3.Lerp(cam.position, _Player[currentCar].transform.position, Time.deltaTime * 0.25f);
        SpecsPannelShow();

    }

    public void Next()
    {
        // Index 3 is the last car this screen reaches.
        if (currentCar == 3)
        {
            return;
        }

        // The outgoing car leaves to the left and the incoming one tweens to the centre, both over
        // 0.75 seconds.
        _Player[currentCar].transform.DOMove(OutLeft.position, 0.75f);
        currentCar++;
        this.gameObject.GetComponent<AudioSource>().PlayOneShot(Zoom);
        _Player[currentCar].transform.DOMove(Inner.position, 0.75f);

        CharacterToBuy(currentCar);
        _DataManager.Instance.CurrentCarNo = currentCar;
        Debug.Log("car pref Selected : " + _DataManager.Instance.CurrentCarNo);
        SpecsPannelShow();
    }


    private void Update()
    {
        // Refreshed every frame so coin changes show without explicit calls.
        CoinsTxt.text = _DataManager.Instance.Coins.ToString();
    }

    public void Previous()
    {
        if (currentCar == 0)
        {
            return;
        }
        
        // Stepping back sends the outgoing car to the right.
        _Player[currentCar].transform.DOMove(OutRight.position, 0.75f);
        currentCar--;
        this.gameObject.GetComponent<AudioSource>().PlayOneShot(Zoom);
        _Player[currentCar].transform.DOMove(Inner.position, 0.75f);

        CharacterToBuy(currentCar);
        _DataManager.Instance.CurrentCarNo = currentCar;
        Debug.Log("car pref Selected : " + _DataManager.Instance.CurrentCarNo);
        SpecsPannelShow();
    }

    private void CharacterToBuy(int index)
    {
        if (isBuy[index] == true)
        {
            PlayButton.gameObject.SetActive(true);
            PriceText.text = "Owned";
            BuyPanel.SetActive(false);
        }
        else
        {
            PlayButton.gameObject.SetActive(false);
            // The price uses currentCar, not index; PurchaseAllCars passes other indices but marks
            // each owned first, so this branch doesn't run there.
            PriceText.text = UnicornPrice[currentCar].ToString("c");
            BuyPanel.SetActive(true);
        }

    }


    public void BuyPlayer()
    {
        if (isBuy[currentCar] == true)
        {
            return;
        }
        else
        {
            // Example: with 500 coins and a price of 300, the car becomes owned and 200 coins
            // remain.
            if (_DataManager.Instance.Coins >= UnicornPrice[currentCar])
            {
                isBuy[currentCar] = true;
                _DataManager.Instance.currentPlayer =isBuy;
                _DataManager.Instance.Coins -= UnicornPrice[currentCar];

                print("Owned By User");
                CharacterToBuy(currentCar);
            }
            else
            {
                UnsufficientBalance.gameObject.SetActive(true);
                // Hides the insufficient balance message after one second.
                Invoke("NotEnoughBalance", 1f);
            }
        }
    }


    public void SetValue(int CarVal)
    {
        // Every other car is sent to OutLeft, whatever side it was on.
        for (int i = 0; i < _Player.Length; i++)
        {
            if (i == CarVal)
            {
                _Player[i].transform.DOMove(Inner.position, 0.75f);
            }
            else
            {
                _Player[i].transform.DOMove(OutLeft.position, 0.75f);
            }
        }
        currentCar = CarVal;
        CharacterToBuy(currentCar);
        _DataManager.Instance.CurrentCarNo = currentCar;
        // Unlike Next and Previous, the stat bars aren't refreshed here.
        Debug.Log("car pref Selected : " + _DataManager.Instance.CurrentCarNo);

    }

    private void NotEnoughBalance()
    {
        UnsufficientBalance.gameObject.SetActive(false);
    }


    public void SpecsPannelShow()
    {
        // Only indices 0 to 3 have a case; any other value leaves the bars and buttons unchanged.
        if (currentCar == 0)
        {
            Bar1.fillAmount = 0.66f;
            Bar2.fillAmount = 0.77f;
            Bar3.fillAmount = 0.55f;
            Bar4.fillAmount = 0.88f;
            // Car 0 shows no in-app button; cars 1, 2 and 3 each show their own.
            InApp1.gameObject.SetActive(false);
            InApp2.gameObject.SetActive(false);
            InApp3.gameObject.SetActive(false);
        }
        if (currentCar == 1)
        {
            Bar1.fillAmount = 0.77f;
            Bar2.fillAmount = 0.88f;
            Bar3.fillAmount = 0.66f;
            Bar4.fillAmount = 0.77f;
            InApp1.gameObject.SetActive(true);
            InApp2.gameObject.SetActive(false);
            InApp3.gameObject.SetActive(false);
        }
        if (currentCar == 3)
        {
            Bar1.fillAmount = 0.77f;
            Bar2.fillAmount = 0.88f;
            Bar3.fillAmount = 0.77f;
            Bar4.fillAmount = 0.77f;

            InApp3.gameObject.SetActive(true);
            InApp2.gameObject.SetActive(false);
            InApp1.gameObject.SetActive(false);
        }
        if (currentCar == 2)
        {
            Bar1.fillAmount = 0.77f;
            Bar2.fillAmount = 0.77f;
            Bar3.fillAmount = 0.77f;
            Bar4.fillAmount = 0.77f;
            InApp2.gameObject.SetActive(true);
            InApp3.gameObject.SetActive(false);
            InApp1.gameObject.SetActive(false);
        }
      
    }

    public void PurchaseCar()
    {
        // Marks the car owned without spending coins.
        isBuy[currentCar] = true;
        CharacterToBuy(currentCar);
        _DataManager.Instance.currentPlayer = isBuy;
    }


    public void PurchaseAllCars()
    {
        // Loops over _Player.Length, so isBuy must be at least that long.
        for (int i = 0; i < _Player.Length; i++)
        {
            isBuy[i] = true;
            CharacterToBuy(i);
        }
        _DataManager.Instance.currentPlayer = isBuy;
    }
}
