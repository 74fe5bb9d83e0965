/*
 * Asset holding one named clip with a loop flag, volume (0 to 1) and pitch (0.5 to 1.5).
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SoundData", menuName = "Audio/SoundData")]
public class SoundData : ScriptableObject
{
    public string SoundName;
    public AudioClip Clip;
    public bool Loop = false;

    [Range(0f,1f)]
    public float Volume = 1f;
    [Range(0.5f, 1.5f)]
    public float Pitch = 1f;
}
