using UnityEngine;

/// <summary>
/// The route table: one pick stop a city, and the paths leading from it. The gameplay's Restart and
/// Next buttons raise the PlayerPrefs flags that every BusStop polls, for one frame.
/// </summary>
public class GameController : MonoBehaviour
{
    public Transform[] pessengerPickPoints;
    public City[] cities;

    void Awake()
    {
        // isPick is hidden from the inspector, so the drop stops are marked here.
        foreach (City city in cities)
        {
            foreach (CityPaths path in city.cityPath)
            {
                path.pessengerDropPoint.GetComponent<BusStop>().isPick = false;
            }
        }
    }
    void LateUpdate()
    {
        // Every BusStop has polled the flags in Update by now.
        PlayerPrefs.SetInt("Restart", 0);
        PlayerPrefs.SetInt("NewPlay", 0);
    }
    public void OnClickRestart()
    {
        PlayerPrefs.SetInt("Restart", 1);
    }
    public void OnClickNext()
    {
        // The route whose drop point is shown is the one just driven; BusStop hides it by OldCity
        // and OldPath.
        for (int i = 0; i < cities.Length; i++)
        {
            for (int j = 0; j < cities[i].cityPath.Length; j++)
            {
                if (cities[i].cityPath[j].pessengerDropPoint.gameObject.activeSelf)
                {
                    PlayerPrefs.SetInt("OldCity", i);
                    PlayerPrefs.SetInt("OldPath", j);
                    PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + cities[i].cityPath[j].cash);
                    PlayerPrefs.SetInt("NewPlay", 1);
                    return;
                }
            }
        }
    }
}
