/*
 * Spins the object around Axis at Speed degrees per second once DelayTime has counted down to
 * zero.
 */
using UnityEngine;

public class CommonRotate : MonoBehaviour
{
    public Vector3 Axis;
    public float DelayTime;
    public float Speed;
    private void Update()
    {
        DelayTime -= Time.deltaTime;
        if (DelayTime <= 0)
        {
            transform.Rotate(Axis, Time.deltaTime * Speed);
        }
    }
}
