/*
 * Two static integers, a score and its target, shared by every instance.
 */
using UnityEngine;

public class ReverseParkCheck : MonoBehaviour
{
    public static int Score;
    public static int TargetScore;
}
