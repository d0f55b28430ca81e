using UnityEngine;
using UnityEngine.UI;

public class VolumeSlider : MonoBehaviour
{
    public Slider volumeSlider;
    // Start is called before the first frame update
    void Start()
    {
        volumeSlider.value = 0.5f;
         setVolume();
    }

    // Update is called once per frame
    void Update()
    {
        setVolume();
    }

    void setVolume(){
        FindObjectOfType<AudioManager>().setVolume(volumeSlider.value);
    }
}
