using UnityEngine;

/// <summary>
/// Holds one checkpoint group per level ID; the children of a group are that level's CheckPointSR
/// checkpoints in order. Child n + 5 of checkPointBG marks checkpoint n on screen.
/// </summary>
public class CheckPointManger : MonoBehaviour
{
    public GameObject[] checkpoints;
    public GameObject checkPointBG;
    public bool isAllCheckPTchecked;
}
