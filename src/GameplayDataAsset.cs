/*
 * Serializable data for the level setup: each City lists its routes, and each CityPaths holds a
 * destination's timings, distance, cash reward, stops and waypoints.
 */
using UnityEngine;


[System.Serializable]
public class City
{
    public string startingCityName;
    public CityPaths[] cityPath;
    public GameObject[] pathPointsObject;
}
[System.Serializable]
public class CityPaths
{
    public string endCityName;
    public GameObject pathSprite;
    public float gameTime,gameShowTime;
    public int pathDistane;
    public int cash;
    public Transform pessengerDropPoint;
    public Transform midStop1, midStop2;
    public Transform[] distanceWaypoints;

}
