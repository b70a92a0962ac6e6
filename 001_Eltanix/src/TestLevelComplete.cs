using UnityEngine;
using Eltanix;

public class TestLevelComplete : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		// Only the first matching key is handled in a frame: E, then A, then keypad 1.
		if (Input.GetKeyUp (KeyCode.E)) {
			Ben10GameManager.Instance.LevelCompleted (null);
		} 
		else if (Input.GetKeyUp (KeyCode.A))
        {
            UI_DebugMagic.UnLockAllLevels();
        }
		else if (Input.GetKeyUp(KeyCode.Keypad1))
		{
			// Unlocks progress up to the given level id for testing.
			UI_DebugMagic.UnLockLevelsUntilLevelId("LVL_0029");
		}
    }
}
