using UnityEngine;

public class yszc : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        // The Android call repeats on every launch until DiYiCiYinSi has stored 2.
        if (PlayerPrefs.GetInt("DiYiCiYinSi") < 2)
        {
            CallAndroidUtil.GetInstance.CallAndroid("DiYiCiYinSi");
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void DiYiCiYinSi()
    {
        PlayerPrefs.SetInt("DiYiCiYinSi", 2);
    }
}
