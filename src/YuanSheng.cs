using UnityEngine;

public class YuanSheng : MonoBehaviour
{
    public  bool YuanShengBool;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void PanDuanYuanShengBool()
    {
        YuanShengBool = true;
    }
    public void YuanShengGame()//原生
    {
        int ran = UnityEngine.Random.Range(0, 101);
        // Logs a hit only after PanDuanYuanShengBool has run and the roll from 0 to 100 is at most
        // 35.
        if (ran <= 35&&YuanShengBool)
        {
            Debug.Log("触发原生!");
        }
        else
        {
            Debug.Log("未触发原生!");
        }
    }
}
