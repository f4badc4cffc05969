/*
 * Holds the game-over panel's remove-ads button, assigned by the scene builder.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gameover_ViewPresenter : MonoBehaviour
{
    public Button _removeAds;
}
