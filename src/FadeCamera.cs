/*
 * Darkens the screen by stretching a one-pixel black texture over it in OnGUI. Its alpha moves
 * toward 1 while IsFadeOn is set and toward 0 otherwise.
 */
using UnityEngine;

public class FadeCamera : MonoBehaviour
{
    private float _alpha;
    private Texture2D _texture;

    [HideInInspector]
    public bool IsFadeOn;

    private void Start()
    {
        _texture = new Texture2D(1, 1);
        _texture.SetPixel(0, 0, new Color(0f, 0f, 0f, _alpha));
        _texture.Apply();
    }

    private void Update()
    {
        if(IsFadeOn == false && _alpha > 0f)
        {
            print("FalseIsFade + _alpha" + IsFadeOn + _alpha);
            // At 0.2 per second, a full fade in or out takes five seconds; the clamp keeps alpha
            // between 0 and 1.
            _alpha -= Time.deltaTime * 0.2f;
            if (_alpha < 0)
            {
                _alpha = 0f;
            }
            _texture.SetPixel(0,0,new Color(0f,0f,0f,_alpha));
            _texture.Apply();
        }
        if (IsFadeOn == true && _alpha < 1f)
        {
            print("TrueIsFade + _alpha" + IsFadeOn + _alpha);
            _alpha +=  Time.deltaTime * 0.2f;
            if (_alpha > 1)
            {
                _alpha = 1f;
            }
            _texture.SetPixel(0,0,new Color(0f,0f,0f,_alpha));
            _texture.Apply();
        }
    }

    public void OnGUI()
    {
        GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), _texture);
    }
}
