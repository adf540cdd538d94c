/*
 * Plays music and effects through AudioSources on its own object, one per layer, created on demand
 * in layer order. Music loops on layer 0 from Sound/NAME, and effects play one-shot on layer 1
 * from a full Resources path.
 */
using System.Collections.Generic;
using PathExtension;
using UnityEngine;

/// <summary>
/// Plays music and effects on layers of AudioSources; layer 0 is the music.
/// </summary>
public class SoundManager : MonoBehaviour
{
    List<AudioSource> layers = new List<AudioSource>();

    float volume = 1f;

    AudioSource GetLayer(int layer)
    {
        // Asking for layer 2 when none exist creates three sources, each at the current volume.
        while (layers.Count <= layer)
        {
            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.volume = volume;
            layers.Add(source);
        }
        return layers[layer];
    }

    public void PlayMusic(string name)
    {
        AudioSource music = GetLayer(0);
        music.clip = Resources.Load<AudioClip>(PathE.toSoundPath(name));
        music.loop = true;
        music.Play();
    }

    public void PlayEffectOneShot(string path)
    {
        GetLayer(1).PlayOneShot(Resources.Load<AudioClip>(path));
    }

    public void SetPitchByLayer(int layer, float pitch)
    {
        GetLayer(layer).pitch = pitch;
    }

    public void SetVolume(float value)
    {
        volume = value;
        foreach (var source in layers)
        {
            source.volume = value;
        }
    }
}
