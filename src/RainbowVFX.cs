/*
 * Cycles the material colour through hues every frame. animationEnd switches the object off.
 */
using UnityEngine;

public class RainbowVFX : MonoBehaviour
{
    Renderer mRend;
    public float Speed = 1;

    // Use this for initialization
    void Start()
    {
        mRend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // PingPong sweeps hue from 0 to 1 and back at full saturation and brightness, taking
        // 1/Speed seconds each way.
        mRend.material.SetColor("_Color", HSBColor.ToColor(new HSBColor(Mathf.PingPong(Time.time * Speed, 1), 1, 1)));
    }

    public void animationEnd()
    {
        gameObject.SetActive(false);
    }
}
