/*
 * Marks checkpoints as passed in a fixed order when the player touches them, in Checkpoint and
 * Parking play modes. Each checkpoint is a child of a per-level group held by the manager on the
 * root object. The group is picked by the level ID saved in PlayerPrefs for the current mode.
 * Passing a checkpoint hides it and reveals the next sibling, and passing the last one sets the
 * manager's all-checked flag, which the finish line reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckPointSR : MonoBehaviour
{
    /// <summary>
    /// Position of this checkpoint among its group's children. It finds the previous and next
    /// siblings, and, offset by 5, it also picks a matching UI child under checkPointBG.
    /// </summary>
    public int checkpointNo;
    /// <summary>
    /// Set once the player has passed this checkpoint. The next checkpoint reads it to decide
    /// whether it may be taken.
    /// </summary>
    public bool ischecked = false;
    public CheckPointManger checkptmanager;

    // Use this for initialization
    void Start()
    {
        // The manager is looked up on the root of this object's hierarchy, so checkpoints must sit
        // under an object carrying CheckPointManger.
        checkptmanager = transform.root.GetComponent<CheckPointManger>();
    }

    void OnTriggerEnter(Collider other)
    {
        // Either of the two player tags triggers a pass.
        if (other.tag=="Player" || other.tag=="playercollider")
        {
            // Checkpoints after the first are only taken once the one before them (index
            // checkpointNo-1) is checked, which enforces the order. For example, checkpoint 2
            // ignores the player until checkpoint 1 is checked.
            if(checkpointNo>0 ){
                if(LevelManager.StaticInstance.playmode==LevelManager.PlayMode.Checkpoint && checkptmanager.checkpoints[PlayerPrefs.GetInt("CkPointLevelID")].transform.GetChild(checkpointNo-1).GetComponent<CheckPointSR>().ischecked){
                    // Re-entering an already checked checkpoint repeats the hiding steps, but the
                    // sound plays only on the first pass.
                    if(!ischecked){
                        SoundController.Static.playOnCheckPointSound();
                    }
                    ischecked = true;
                    GetComponent<MeshRenderer>().enabled = false;
                    transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                    if(checkptmanager.checkPointBG.transform.GetChild(checkpointNo+5)!=null){
                        checkptmanager.checkPointBG.transform.GetChild(checkpointNo+5).gameObject.SetActive(false);    
                    }
                    // Reaching the last child completes the set. With four checkpoints (indices 0
                    // to 3), index 3 sets the flag and indices 0 to 2 each reveal the one after
                    // them.
                    if(checkpointNo==checkptmanager.checkpoints[PlayerPrefs.GetInt("CkPointLevelID")].transform.childCount-1){
                        checkptmanager.isAllCheckPTchecked = true;
                    }
                    if(checkpointNo<checkptmanager.checkpoints[PlayerPrefs.GetInt("CkPointLevelID")].transform.childCount-1){
                        checkptmanager.checkpoints[PlayerPrefs.GetInt("CkPointLevelID")].transform.GetChild(checkpointNo+1).GetComponent<MeshRenderer>().enabled = true;
                        checkptmanager.checkpoints[PlayerPrefs.GetInt("CkPointLevelID")].transform.GetChild(checkpointNo+1).GetChild(0).GetComponent<MeshRenderer>().enabled = true;
                        checkptmanager.checkpoints[PlayerPrefs.GetInt("CkPointLevelID")].transform.GetChild(checkpointNo+1).GetComponent<bl_MiniMapItem>().enabled = true;
                    }
                }
                // Parking mode does the same ordered pass using ParkingLevelID, but without sound
                // or the UI marker, and it also turns off this checkpoint's minimap item.
                if(LevelManager.StaticInstance.playmode==LevelManager.PlayMode.Parking && checkptmanager.checkpoints[PlayerPrefs.GetInt("ParkingLevelID")].transform.GetChild(checkpointNo-1).GetComponent<CheckPointSR>().ischecked){
                    ischecked = true;
                    GetComponent<MeshRenderer>().enabled = false;
                    transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                    GetComponent<bl_MiniMapItem>().enabled = false;
                    if(checkpointNo==checkptmanager.checkpoints[PlayerPrefs.GetInt("ParkingLevelID")].transform.childCount-1){
                        checkptmanager.isAllCheckPTchecked = true;
                    }
                    if(checkpointNo<checkptmanager.checkpoints[PlayerPrefs.GetInt("ParkingLevelID")].transform.childCount-1){
                        checkptmanager.checkpoints[PlayerPrefs.GetInt("ParkingLevelID")].transform.GetChild(checkpointNo+1).GetComponent<MeshRenderer>().enabled = true;
                        checkptmanager.checkpoints[PlayerPrefs.GetInt("ParkingLevelID")].transform.GetChild(checkpointNo+1).GetChild(0).GetComponent<MeshRenderer>().enabled = true;
                        checkptmanager.checkpoints[PlayerPrefs.GetInt("ParkingLevelID")].transform.GetChild(checkpointNo+1).GetComponent<bl_MiniMapItem>().enabled = true;
                    }
                }
            }else if(!ischecked){
                // The first checkpoint needs no predecessor. It is taken once, plays the sound in
                // either mode, and reveals checkpoint 1 of the current group.
                SoundController.Static.playOnCheckPointSound();
                ischecked = true;
                GetComponent<MeshRenderer>().enabled = false;
                transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                if(checkptmanager.checkPointBG.transform.GetChild(checkpointNo+5)!=null){
                    checkptmanager.checkPointBG.transform.GetChild(checkpointNo+5).gameObject.SetActive(false);    
                }
                if(LevelManager.StaticInstance.playmode==LevelManager.PlayMode.Checkpoint){
                    checkptmanager.checkpoints[PlayerPrefs.GetInt("CkPointLevelID")].transform.GetChild(checkpointNo+1).GetComponent<MeshRenderer>().enabled = true;
                    checkptmanager.checkpoints[PlayerPrefs.GetInt("CkPointLevelID")].transform.GetChild(checkpointNo+1).GetChild(0).GetComponent<MeshRenderer>().enabled = true;
                    checkptmanager.checkpoints[PlayerPrefs.GetInt("CkPointLevelID")].transform.GetChild(checkpointNo+1).GetComponent<bl_MiniMapItem>().enabled = true;
                }else if(LevelManager.StaticInstance.playmode==LevelManager.PlayMode.Parking){
                    checkptmanager.checkpoints[PlayerPrefs.GetInt("ParkingLevelID")].transform.GetChild(checkpointNo+1).GetComponent<MeshRenderer>().enabled = true;
                    checkptmanager.checkpoints[PlayerPrefs.GetInt("ParkingLevelID")].transform.GetChild(checkpointNo+1).GetChild(0).GetComponent<MeshRenderer>().enabled = true;
                    checkptmanager.checkpoints[PlayerPrefs.GetInt("ParkingLevelID")].transform.GetChild(checkpointNo+1).GetComponent<bl_MiniMapItem>().enabled = true;
                }
            }
        }
    }
}
