using UnityEngine;

public class LookAtCamera : MonoBehaviour {
    //The target the billboard will face. (Use the Main Camera)
    Transform targeTransform;
    void Start()
    {
        targeTransform = GameManager._CarmerMgr.MainCamera.transform;
    }

	// Update is called once per frame
	void Update () {
       
        // Copies the camera's rotation rather than aiming at its position, keeping labels parallel
        // to the screen.
        transform.eulerAngles = targeTransform.eulerAngles;
     
    }
}
