/*
 * Plays menu music from a single object kept across scene loads, starting it with a fade-in the
 * first time scene index 1 loads.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class MusicPlayer : MonoBehaviour
{
    public bool isPlaying;
    public float fadeTime = 5f;
    public AudioClip menuMusic;
    public MainMenu mainMenu;
    
    [NonSerialized]
    public static bool created = false;
    
    public void Awake() {
        // The static flag keeps only the first instance; later copies in reloaded scenes destroy
        // themselves.
        if(!created) {
            DontDestroyOnLoad(gameObject);
            created = true;
        }
        else {
            Destroy(gameObject);
       }
        
        mainMenu = GameObject.Find("MainMenu").GetComponent<MainMenu>();
    }
    
    public void OnLevelWasLoaded(int level) {
        if((level == 1) && (isPlaying == false)) { StartCoroutine("MainMenuMusic"); }
    }
    
    public void Update() {
        audio.volume = MainMenu.ambienceVolume;
    }
        
    public virtual IEnumerator FadeAudio(float timer, Fade fadeType) {       
        float start = fadeType == Fade.In ? 0 : audio.volume;
        float end = fadeType == Fade.In ? audio.volume : 0;
        float i = 0;
        // i grows by deltaTime/timer each frame, so a timer of 5 adds 0.2 per second and the fade
        // takes about five seconds.
        float step = 1/timer;
        
        while(i <= 1) {
            i += step * Time.deltaTime;
            audio.volume = Mathf.Lerp(start, end, i);
            yield return null;
        }
    }
    
    public virtual IEnumerator MainMenuMusic() {
        yield return new WaitForSeconds(0.7f);
        audio.ignoreListenerVolume = true;
        audio.clip = menuMusic; 
        audio.Play();
        isPlaying = true;
        // StartCoroutine runs FadeAudio up to its first yield at once, so its end volume is read
        // before the next line zeroes it.
        StartCoroutine(FadeAudio(fadeTime, Fade.In));
        audio.volume = 0;
    }
}
