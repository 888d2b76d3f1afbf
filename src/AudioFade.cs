/*
 * Fades volume as a coroutine. Over timer seconds it lerps both this object's AudioSource and the
 * global AudioListener between this source's current volume and zero. Update starts a new fade-out
 * on every frame while test is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AudioFade : MonoBehaviour
{
    public AudioSource[] audioSources;
    public bool test;
    
    public AudioFade() 
    {
    }
    
    public virtual void  Awake() 
    {
        audioSources = (AudioSource[])(UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[]);
    }
    
    public virtual IEnumerator FadeAllAudio(float timer, Fade fadeType) 
    {
        float start = (fadeType != Fade.In) ? audio.volume : 0f;
        float end = (fadeType != Fade.In) ? 0f : audio.volume;
        float i = 0f;
        // The step makes i reach 1 after timer seconds; for example, 1.5 gives about 0.667 per
        // second. A timer of zero gives an infinite step, so the fade jumps straight to end and
        // stops.
        float step = 1f / timer;
        while (i <= 1f)
        {
            i += step * Time.deltaTime;
            audio.volume = Mathf.Lerp(start, end, i);
            // The listener uses the same start and end, which are taken from this source's volume,
            // not from the listener's own volume.
            AudioListener.volume = Mathf.Lerp(start, end, i);
            yield return null;
        }
    }

    public virtual void  Update() 
    {
        if (test)
            StartCoroutine_Auto(FadeAllAudio(1.5f, Fade.Out));
    }
}
