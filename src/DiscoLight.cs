using UnityEngine;

public class DiscoLight : MonoBehaviour
{
    private float duration = 1.0F;
    private Color color0 = Color.red;
    private Color color1 = Color.blue;
    private Light lt;
    // Start is called before the first frame update
    void Start()
    {
        lt = GetComponent<Light>();
    }

    // Update is called once per frame
    void Update()
    {
        // PingPong rises from 0 to 1 and back over 2 s, so the light fades from red to blue and
        // back.
        float t = Mathf.PingPong(Time.time, duration) / duration;
        lt.color = Color.Lerp(color0, color1, t);
    }
}
