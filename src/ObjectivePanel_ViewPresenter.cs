/*
 * Exposes the objective panel's text, which the scene builder fills with a goal.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectivePanel_ViewPresenter : MonoBehaviour
{
    public Text objective_text;
}
