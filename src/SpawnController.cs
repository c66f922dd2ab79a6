/*
 * Keeps one SpawnCar per house, reached through a static Instance set in Awake. InitSpawnCarAry
 * must run before the other methods, because they all index the array by house ID.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class SpawnController : MonoBehaviour
{
	public static SpawnController Instance;

    /// <summary>
    /// Holds ten slots; slot i receives the SpawnCar on the first grandchild of child i.
    /// </summary>
    private SpawnCar[] SpawnCarAry = new SpawnCar[10];

    private void Awake()
    {
        Instance = this;
    }

    public void InitSpawnCarAry()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            SpawnCarAry[i] = transform.GetChild(i).GetChild(0).GetComponent<SpawnCar>();
        }
    }

    public SpawnCar GetSpawnCar(int HouseID)
    {
        return SpawnCarAry[HouseID];
    }

    public void SetGoldCarGenState(int HouseID, Car car)
    {
        SpawnCar spawnCar = SpawnCarAry[HouseID];
        // The flag is cleared before removal, so a second call for the same house does nothing.
        if (spawnCar.IsExiseGoldCar)
        {
            spawnCar.IsExiseGoldCar = false;
            spawnCar.RemoveGoldCar(car.MoveIndex, car.IsLeft);
        }
    }

    public void GiveCarSpeed()
    {
        SpawnCar spawnCar = SpawnCarAry[GameManager._HouseMgr.StayHouseIndex];
        // Only the left queue of the house the player is at gets the doubled speed.
        for (int i = 0; i < spawnCar.CarLeftQueueList.Count; i++)
        {
            spawnCar.CarLeftQueueList[i]._SplineMove.ChangeSpeed(spawnCar.CarLeftQueueList[i].CarSpeed * 2f);
        } 
    }
}
