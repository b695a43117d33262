using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public MenuMode HomeMode;

    public enum MenuMode
    {
        Arrivial,
        Checkpoint,
        Parking,
        FreeMode
    }

    void Awake()
    {
        // On a first run level 1 of each mode is unlocked and the steering wheel is chosen
        // (1 wheel, 2 arrows).
        if (!PlayerPrefs.HasKey("ArrivalLevelNum"))
        {
            PlayerPrefs.SetInt("ArrivalLevelNum", 1);
            PlayerPrefs.SetInt("CkPointLevelNum", 1);
            PlayerPrefs.SetInt("ParkingLevelNum", 1);
            PlayerPrefs.SetInt("controll", 1);
        }
    }
}
