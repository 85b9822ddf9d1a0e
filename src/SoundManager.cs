using UnityEngine;

public static class SoundManager
{
    public enum NameOfSounds { horn }

    /// <summary>
    /// Plays the AudioSource on the object named after the sound with "sound" after it, such as
    /// "hornsound".
    /// </summary>
    public static void PlaySound(NameOfSounds sound)
    {
        GameObject.Find(sound + "sound").GetComponent<AudioSource>().Play();
    }
}
