/*
 * Internal input interfaces: touch count, the touch array and lookup by index, plus accelerometer
 * acceleration.
 */
using Extensions.Collections.Generic;
using UnityEngine;

using Extensions;

internal interface ITouchInputer
{
    int touchCount { get; }
    MyInput.Touch[] touches { get; }
    MyInput.Touch GetTouch(int index);
}
internal interface IAccelerometerInputer
{
    Vector3 acceleration { get; }
}
