/*
 * Holds one buff's house, type and timers; it starts with no house (-1), Buff.Null and a zero
 * current timer.
 */
using UnityEngine.SceneManagement;

public class BuffState
{
    public int HouseIndex;
    public Buff _Buff;
    public float BuffCurTimer;
    public float BuffMaxTimer;

    public BuffState()
    {
        HouseIndex = -1;
        _Buff = Buff.Null;
        BuffCurTimer = 0;
    }
}
