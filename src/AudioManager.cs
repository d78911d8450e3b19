/*
 * Persistent singleton holding the game's BGM and SE AudioSources, gathered from the children of
 * its "BGM" and "SE" objects and keyed by clip name. Volumes are integer steps from 0 to
 * volumeMax, turned into a 0 to 1 AudioSource volume at play time and stored in PlayerPrefs under
 * SaveData's keys. It remembers the last BGM started and whether it is stopped, so setting
 * executeUpdate makes the next LateUpdate restart that BGM once.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour {
    static AudioManager _instance = null;
    public static AudioManager instance
    {
        get{ return _instance; }
    }

    public Dictionary<string, AudioSource> audioDiscBGM = new Dictionary<string,AudioSource>();
    public Dictionary<string, AudioSource> audioDiscSE = new Dictionary<string,AudioSource>();

    public int volumeMax = 4;
    int _BGMVolume;
    public int BGMVolume
    {
        get{ return _BGMVolume; }
        set{ _BGMVolume = value; }
    }
    int _SEVolume;
    public int SEVolume
    {
        get{ return _SEVolume; }
        set{ _SEVolume = value; }
    }

    string _playingBGM = null;
    public string playingBGM
    {
        get{ return _playingBGM; }
    }
    bool BGMstop = true;
    public bool executeUpdate = false;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }

        Init();
    }

    void Init()
    {
        Transform nulObj = transform.Find("BGM");
        
        //全部入れますよっと
        if(nulObj != null)
        {
            for(int i = 0;i < nulObj.childCount;i++)
            {
                AudioSource p = nulObj.GetChild(i).GetComponent<AudioSource>();
                // Dictionary.Add throws on a second clip with the same name, so every clip under
                // BGM or SE needs a unique name.
                audioDiscBGM.Add(p.clip.name, p);
            }
        }

        nulObj = transform.Find("SE");
        if (nulObj != null)
        {
            for(int i = 0;i < nulObj.childCount;i++)
            {
                AudioSource p = nulObj.GetChild(i).GetComponent<AudioSource>();
                audioDiscSE.Add(p.clip.name, p);
            }
        }

        //ボリュームは記録取ってくるよ（テキトー）
        // Stored volumes default to 2 of volumeMax 4, which is half volume.
        _BGMVolume = PlayerPrefs.GetInt(SaveData.BGM_BOLUME_KEY,2);
        _SEVolume = PlayerPrefs.GetInt(SaveData.SE_BOLUME_KEY, 2);
    }

    //BGM流し始めるお＾＾ｖ
    public void PlayBGM(string name,bool isBool)
    {
        // Example: _BGMVolume 3 with volumeMax 4 sets volume 0.75. An unknown name throws
        // KeyNotFoundException.
        audioDiscBGM[name].volume = (float)_BGMVolume / (float)volumeMax;
        audioDiscBGM[name].loop = isBool;
        audioDiscBGM[name].Play();
        
        // The name is kept after Pause or Stop, so volume changes and the LateUpdate restart still
        // target this track.
        _playingBGM = name;
        BGMstop = false;
    }

    //一時停止
    public void PauseBGM(string name)
    {
        audioDiscBGM[name].Pause();
        BGMstop = true;
    }
    //再開
    public void UnPauseBGM(string name)
    {
        audioDiscBGM[name].UnPause();
        BGMstop = false;
    }

    public void StopBGM(string name)
    {
        audioDiscBGM[name].Stop();
        BGMstop = true;
    }

    //SE鳴らすよ
    public void PlaySE(string name)
    {
        AudioSource source = audioDiscSE[name];
        source.loop = false;
        // Volume is applied on each play, so SE volume changes take effect from the next PlaySE.
        source.volume = (float)_SEVolume / (float)volumeMax;
        source.Play();
    }
    public void PlaySELoop(string name)
    {
        AudioSource source = audioDiscSE[name];
        source.loop = true;
        source.volume = (float)_SEVolume / (float)volumeMax;
        source.Play();
    }

    public void StopSE(string name)
    {
        AudioSource source = audioDiscSE[name];
        source.Stop();
    }

    //音量設定してもええんやで
    public void SetBGMVolume(int vol)
    {
        // The value is clamped to 0..volumeMax before it is stored and saved; e.g. 7 becomes 4 and
        // -1 becomes 0.
        if( vol < 0) vol = 0;
        if( vol > volumeMax)    vol = volumeMax;
        _BGMVolume = vol;

		// Only the tracked BGM is adjusted at once; other tracks pick up the new volume when
		// PlayBGM runs.
		if( playingBGM != null )
		audioDiscBGM[playingBGM].volume = (float)_BGMVolume / (float)volumeMax;

        PlayerPrefs.SetInt(SaveData.BGM_BOLUME_KEY, vol);
    }
    public void SetSEVolume(int vol)
    {
        if (vol < 0) vol = 0;
        if (vol > volumeMax) vol = volumeMax;
        _SEVolume = vol;

        PlayerPrefs.SetInt(SaveData.SE_BOLUME_KEY, vol);
    }

    //SE展開されてたら強制終了するで＾＾
    public void AllSEStop()
    {
        foreach( AudioSource source in audioDiscSE.Values )
        {
            source.Stop();
        }
    }

    //止まっているBGMを再生し直す
    void LateUpdate()
    {
        if(executeUpdate)
        {
            if( playingBGM != null && BGMstop )
            {
                // PlayBGM calls Play, so the track is set to loop and started again rather than
                // unpaused.
                PlayBGM(playingBGM, true);
            }

            // This is a one-shot flag, cleared whether or not a restart happened.
            executeUpdate = false;
        }
    }
}
