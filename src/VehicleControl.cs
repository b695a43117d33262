using UnityEngine;

/// <summary>
/// The player car's speed, distance and sounds. Driving input is not part of it: the car moves by
/// its Rigidbody's velocity.
/// </summary>
public class VehicleControl : MonoBehaviour
{
    public float speed;
    public float distanceTravelled;
    public AudioSource engineSound;
    public AudioSource musicSound;
    Rigidbody carRigid;

    void Start()
    {
        carRigid = GetComponent<Rigidbody>();
        SoundSettingMenu();
    }

    void Update()
    {
        // Speed in km/h from m/s.
        speed = carRigid.velocity.magnitude * 3.6f;
        distanceTravelled += carRigid.velocity.magnitude * Time.deltaTime;
    }

    // A stored 1 means off, as LevelManager saves "VSound" and "GMusic".
    public void SoundSettingMenu()
    {
        engineSound.mute = PlayerPrefs.GetInt("VSound") == 1;
        musicSound.mute = PlayerPrefs.GetInt("GMusic") == 1;
    }
}
