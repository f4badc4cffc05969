/*
 * Exposes the main UI's timer and level-name Text components as fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainUI_ViewPresenter : MonoBehaviour
{
    public Text Timer_Text;
    public Text LevelText;
}
