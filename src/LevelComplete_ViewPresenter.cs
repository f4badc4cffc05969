/*
 * Holds the level-complete panel's remove-ads button, assigned by the scene builder.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelComplete_ViewPresenter : MonoBehaviour
{
    public Button _removeAds;
}
