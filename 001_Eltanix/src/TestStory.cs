/*
 * In the editor, pressing S shows the story whose id is set in StoryId.
 */
using UnityEngine;

public class TestStory : MonoBehaviour 
{
	public string StoryId;
    public bool IsEnabled = true;

	private void Update()
    {
		if (IsEnabled && Application.isEditor)
        {
            if (Input.GetKeyDown(KeyCode.S))
            {
                Eltanix.Ben10GameManager.Instance.StoryManager.ShowStory(StoryId);
            }
        }
	}
}
