/*
 * Keeps one music player alive across scene loads, following the main camera, and starts or stops
 * its audio to match what Play and Stop request.
 */
using UnityEngine;

    public class sound_script : MonoBehaviour {
        public static sound_script instance = null;

        private bool needToPlay = false;
        private bool isPlaying = false;
        void Start () {
            if (instance != null)
            {
                // Any copy that starts while an instance already exists removes itself.
                DestroyObject(gameObject);
                return;
            }
            else
            {
                instance = this;
            }
            DontDestroyOnLoad(gameObject);
	}
	
	void Update () {
	    transform.position = Camera.main.transform.position;
	    // Play and Stop only set needToPlay. The audio actually starts or stops here, once per
	    // change, on the next frame.
	    if (needToPlay && !isPlaying)
	    {
	        isPlaying = true;
            audio.Play();
	    }
	    else if (!needToPlay && isPlaying)
	    {
	        isPlaying = false;
            audio.Stop();
	    }
	}

        public void Delete()
        {
            DestroyObject(gameObject);
            // Clearing instance lets the next sound_script that starts become the new instance.
            instance = null;
        }
        public void Play()
        {
            needToPlay = true;
        }
        public void Stop()
        {
            needToPlay = false;
        }
}
