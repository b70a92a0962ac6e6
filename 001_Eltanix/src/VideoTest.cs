using UnityEngine;

public class VideoTest : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
        // Invoke looks the method up by name, so renaming PlayVideo silently stops the video from
        // ever playing.
        Invoke("PlayVideo", 5.0f);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    private void PlayVideo()
    {
        Handheld.PlayFullScreenMovie("BrisaToLogo_768x1024.mp4", Color.black, FullScreenMovieControlMode.Hidden);
    }
}
