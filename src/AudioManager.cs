/*
 * Plays game audio from a pool of AudioSource components added to this object: one pool for
 * looping music and one for sound effects, both in static lists. PlayMusic and PlaySound reuse the
 * first idle source in their pool or add a new one, so the pools only grow. They take the clip
 * from the AudioCp array of the Instance that Awake sets. On/off settings live in PlayerPrefs as 1
 * or 0, music and sound stay off until chapter progress keys pass their gates, and the master
 * Switch drives AudioListener.volume.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour {

    public static AudioManager Instance;
    public AudioClip[] AudioCp;

    public static bool MusicSwitch
    {
        get
        {
            // Reads as off while the stored Chapter4 value is 5 or less, whatever the saved
            // choice, so with no keys stored it gives false; from 6 up the saved choice applies,
            // defaulting to on.
            if (PlayerPrefs.GetInt("Chapter4", 0) <= 5) 
                return false;
            return PlayerPrefs.GetInt("MusicSwitch", 1) == 1 ;
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt("MusicSwitch", 1);
            else
                PlayerPrefs.SetInt("MusicSwitch", 0);
            // Already-playing music sources are updated at once, following the getter and its
            // chapter gate.
            foreach(AudioSource AS in List_MusicAS)
            {
                AS.volume = MusicVolume(0);
            }
        }
    }
    public static bool SoundSwitch
    {
        get
        {
            // Same kind of gate as MusicSwitch: off while Chapter3 is 2 or less. The setter leaves
            // sources that are already playing alone, so a new value applies from the next
            // PlaySound.
            if (PlayerPrefs.GetInt("Chapter3", 0) <= 2)
                return false;
            return PlayerPrefs.GetInt("SoundSwitch", 1) == 1;
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt("SoundSwitch", 1);
            else
                PlayerPrefs.SetInt("SoundSwitch", 0);
        }
    }
    public static bool Notification
    {
        get
        {
            return PlayerPrefs.GetInt("Notification", 1) == 1;
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt("Notification", 1);
            else
                PlayerPrefs.SetInt("Notification", 0);
        }
    }
    public static bool VideoADs
    {
        get
        {
            return PlayerPrefs.GetInt("VideoADs", 1) == 1;
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt("VideoADs", 1);
            else
                PlayerPrefs.SetInt("VideoADs", 0);
        }
    }
    public static bool Switch
    {
        get
        {
            return PlayerPrefs.GetInt("AudioSwitch", 1) == 1;
        }
        set
        {
            if (value)
                AudioListener.volume = 1;
            else
                AudioListener.volume = 0;
            // Stores the listener volume just set, 1 or 0, so the key mirrors the switch that
            // Awake reapplies at start.
            PlayerPrefs.SetInt("AudioSwitch", (int)AudioListener.volume);
        }
    }
    public static bool IsPlaying
    {
        get
        {
            // Only effect sources are checked; looping music never counts.
            foreach (AudioSource AS in List_SoundAS)
            {
                if (AS.isPlaying)
                    return true;
            }
            return false;
        }
    }

    void Awake()
    {
        Instance = this;
        if (Switch)
            AudioListener.volume = 1;
        else
            AudioListener.volume = 0;
    }

    static List<AudioSource> List_SoundAS = new List<AudioSource>();
    static List<AudioSource> List_MusicAS = new List<AudioSource>();
    /// <summary>
    /// The id indexes Instance.AudioCp, so Awake must have run and the id must be in range. A
    /// source counts as free whenever it is not playing, so a stopped or paused one is taken over
    /// too.
    /// </summary>
    public static void PlayMusic(int id)//循环播放
    {
        foreach(AudioSource AS in List_MusicAS)
        {
            if(!AS.isPlaying)
            {
                AS.clip = Instance.AudioCp[id];

                AS.volume = MusicVolume(id);
                AS.loop = true;
                AS.Play();
                return;
            }
        }

        List_MusicAS.Add(Instance.gameObject.AddComponent<AudioSource>());

        List_MusicAS[List_MusicAS.Count - 1].playOnAwake = false;

        List_MusicAS[List_MusicAS.Count - 1].clip = Instance.AudioCp[id];
        List_MusicAS[List_MusicAS.Count - 1].volume = MusicVolume(id);
        List_MusicAS[List_MusicAS.Count - 1].loop = true;
        List_MusicAS[List_MusicAS.Count - 1].Play();
    }

    public static void PlaySound(int id,bool loop =false)
    {

        foreach (AudioSource AS in List_SoundAS)
        {
            if (!AS.isPlaying)
            {
                AS.clip = Instance.AudioCp[id];

                AS.volume = SoundVolume(id);
                AS.loop = loop;
                AS.Play();
                return;
            }
        }

        List_SoundAS.Add(Instance.gameObject.AddComponent<AudioSource>());

        List_SoundAS[List_SoundAS.Count - 1].playOnAwake = false;

        List_SoundAS[List_SoundAS.Count - 1].clip = Instance.AudioCp[id];
        List_SoundAS[List_SoundAS.Count - 1].volume = SoundVolume(id);
        List_SoundAS[List_SoundAS.Count - 1].loop = loop;
        List_SoundAS[List_SoundAS.Count - 1].Play();
    }

    public static void Stop(int id)
    {
        foreach (AudioSource AS in List_SoundAS)
        {
            // Stops every effect source playing that clip, matched by reference; music sources
            // keep running.
            if (AS.isPlaying && AS.clip == Instance.AudioCp[id])
                AS.Stop();
        }
    }
    static float MusicVolume(int id)
    {
        // The id does not change the result: volume is 1 when the switch reads on and 0 otherwise,
        // so with the switch off sources still play, silently.
        if (!MusicSwitch)
            return 0;
        {
            return 1;
        }
    }

    static float SoundVolume(int id)
    {
        if (!SoundSwitch)
            return 0;
        {
            return 1;
        }
    }
}
