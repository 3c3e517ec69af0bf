/*
 * Plays music and sound effects from AudioSource components pooled in two static lists, and stores
 * on/off switches in PlayerPrefs. Each play request scans its pool for a source that is not
 * playing and reuses it; if every source is busy, a new one is added to Instance's GameObject and
 * kept for later reuse. Volumes come from MusicVolume and SoundVolume, which return 0 when the
 * matching switch is off. Awake must run before any play, stop or clip query, since those read
 * Instance and its AudioCp array.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Static pools shared by every instance; sources are reused when idle and removed only when
    /// destroyed with their manager.
    /// </summary>
    static List<AudioSource> List_SoundAS = new List<AudioSource>();
    /// <summary>
    /// A separate music pool lets the MusicSwitch setter change only music volumes.
    /// </summary>
    static List<AudioSource> List_MusicAS = new List<AudioSource>();

    /// <summary>
    /// Assigned in Awake, so the last manager to wake is the one used.
    /// </summary>
    public static AudioManager Instance;

    public static bool MusicSwitch
    {
        get
        {
            // A default of 1 means music counts as on when the key was never saved.
            return (PlayerPrefs.GetInt("MusicSwitch", 1) == 1);
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("MusicSwitch", 1);
            }
            else
            {
                PlayerPrefs.SetInt("MusicSwitch", 0);
            }

            foreach (var item in List_MusicAS)
            {
                // The stored value is 1 or 0, so this mutes or unmutes music that is already
                // playing.
                item.volume = PlayerPrefs.GetInt("MusicSwitch");
            }
        }
    }

    public static bool SoundSwitch
    {
        get
        {
            return (PlayerPrefs.GetInt("SoundSwitch", 1) == 1);
        }
        // Sources already playing keep their volume; only later plays read the new value.
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("SoundSwitch", 1);
            }
            else
            {
                PlayerPrefs.SetInt("SoundSwitch", 0);
            }

        }
    }

    public static bool Switch
    {
        get
        {
            return (PlayerPrefs.GetInt("AudioSwitch", 1) == 1);
        }
        set
        {

            if (value)
            {
                AudioListener.volume = 1;
            }
            else
            {
                AudioListener.volume = 0;
            }

            // Casting the listener volume stores exactly 1 or 0, which the getter compares with 1.
            PlayerPrefs.SetInt("AudioSwitch", (int)AudioListener.volume);
        }
    }

    public static bool IsPlaying
    {
        get
        {

            // Only sound sources are checked, so looping music does not count as playing.
            foreach (AudioSource ac in List_SoundAS)
            {
                if (ac.isPlaying)
                {
                    return true;
                }
            }

            return false;
        }
    }

    public AudioClip[] AudioCp;

 

    void Awake()
    {
        Instance = this;
        // Sources of a manager destroyed by a scene load leave the static pools.
        List_SoundAS.RemoveAll(ac => ac == null);
        List_MusicAS.RemoveAll(ac => ac == null);

        // Reapplies the saved master switch to the listener when a manager starts.
        if (Switch)
        {
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }
    }

    public static bool IsPlayingClip(int id)
    {

        foreach (AudioSource ac in List_SoundAS)
        {
            // Clips are matched by reference to AudioCp[id]; an id outside the array throws.
            if (ac.isPlaying && ac.clip == Instance.AudioCp[id])
            {
                return true;
            }
        }

        return false;
    }

    public static void PlayMusic(int id)
    {
        foreach (var ac in List_MusicAS)
        {
            // The first idle source is reused and the search stops.
            if (!ac.isPlaying)
            {
                ac.clip = Instance.AudioCp[id];
                ac.volume = MusicVolume(id);
                ac.loop = true;
                ac.Play();
                return;
            }
        }

        // The pool grows by one only when every source is busy; it shrinks only in Awake, when
        // destroyed sources are removed.
        List_MusicAS.Add(Instance.gameObject.AddComponent<AudioSource>());
        List_MusicAS[List_MusicAS.Count - 1].playOnAwake = false;
        List_MusicAS[List_MusicAS.Count - 1].clip = Instance.AudioCp[id];
        List_MusicAS[List_MusicAS.Count - 1].volume = MusicVolume(id);
        List_MusicAS[List_MusicAS.Count - 1].loop = true;
        List_MusicAS[List_MusicAS.Count - 1].Play();
    }

    public static void PlaySound(int id, bool loop = false)
    {

        foreach (var ac in List_SoundAS)
        {
            if (!ac.isPlaying)
            {
                ac.clip = Instance.AudioCp[id];
                ac.volume = SoundVolume(id);
                ac.loop = loop;
                ac.Play();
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

    public static void PlaySound(AudioClip _ac, float _volume = 1, bool _loop = false)
    {

        foreach (var ac in List_SoundAS)
        {
            if (!ac.isPlaying)
            {
                ac.clip = _ac;
                // The caller's volume is used as given, not SoundVolume, but the switch still
                // silences it.
                ac.volume = SoundSwitch ? _volume : 0;
                ac.loop = _loop;
                ac.Play();
                return;

            }
        }


        List_SoundAS.Add(Instance.gameObject.AddComponent<AudioSource>());
        List_SoundAS[List_SoundAS.Count - 1].playOnAwake = false;
        List_SoundAS[List_SoundAS.Count - 1].clip = _ac;
        List_SoundAS[List_SoundAS.Count - 1].volume = SoundSwitch ? _volume : 0;
        List_SoundAS[List_SoundAS.Count - 1].loop = _loop;
        List_SoundAS[List_SoundAS.Count - 1].Play();


    }


    public static void Stop(int id)
    {
        // Every playing sound source with this clip is stopped; the music pool is not searched.
        foreach (AudioSource ac in List_SoundAS)
        {
            if (ac.isPlaying && ac.clip == Instance.AudioCp[id])
            {
                ac.Stop();
            }
        }
    }


    static float MusicVolume(int id)
    {
        if (!MusicSwitch)
        {
            return 0;
        }

        // With no cases, every music clip plays at volume 1 while music is on.
        switch (id)
        {


            default:
                break;
        }

        return 1;
    }

    static float SoundVolume(int id)
    {

        if (!SoundSwitch)
        {
            return 0;
        }


        switch (id)
        {
            case 3:
                // Clip 3 gets a new random volume between 0.5 and 1 on each play.
                return UnityEngine.Random.Range(0.5f, 1f);



                
            default:
                break;
        }

        return 1;
    }

}
