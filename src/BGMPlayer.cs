/*
 * Plays one randomly chosen clip from audioList at start, and has private handlers that set the
 * wind-noise volume and play a random collision clip on its own source. Integer Random.Range
 * excludes its upper bound, so every index can be picked.
 */
using System.Collections.Generic;
using UnityEngine;

public class BGMPlayer : MonoBehaviour {

    public List<AudioClip> audioList;
    public AudioSource windNoiseSource;
    public AudioSource audioSource;
    public AudioSource collisionAudioSource;
    public List<AudioClip> collisionAudioList;

    void Start()
    {
        audioSource.clip = audioList[Random.Range(0, audioList.Count)];
        audioSource.Play();
    }

    private void SpeedVolume(float vol)
    {
        windNoiseSource.volume = vol;
    }

    private void CollisionAudio()
    {
        print("Playing collision audio");
        collisionAudioSource.clip = collisionAudioList[Random.Range(0, collisionAudioList.Count)];
        collisionAudioSource.Play();
    }


}
