/*
 * Reports the device accelerometer by returning Unity's Input.acceleration; Get creates a new
 * instance on each read.
 */
using UnityEngine;
class IphoneAccelerometer : IAccelerometerInputer
{
    public IphoneAccelerometer()
    {
    }
    public static IphoneAccelerometer Get
    { 
        get
        {
            return new IphoneAccelerometer();
        }
    }

    public Vector3 acceleration
    {
        get
        {
            return Input.acceleration;
        }

    }
   
}
