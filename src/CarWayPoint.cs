using System.Collections.Generic;
using UnityEngine;

public class CarWayPoint : MonoBehaviour
{
    // The way points a car can drive on to from here.
    public List<CarWayPoint> list_otm = new List<CarWayPoint>();
}
