/*
 * Plays sound effects, background music and voice lines from one Unity component. Start adds a
 * pool of 32 effect sources plus one music source and one voice source. Clips that are not yet
 * cached are queued, and a coroutine started from Update downloads them as asset bundles one at a
 * time; names that fail to load are recorded and refused later. Each frame, Update stops timed
 * effects, advances the music mode chosen through PlayMusic(EMUSIC_TYPE), then sets the music
 * level from fades and voice ducking. Scene and boss music pick only from the lists given to
 * SetSceneMusics.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

using ComponentEngine;

public class AudioManager : MonoBehaviour
{
    public const int MAX_AUDIOSOURCE_COUNT = 32;

    EMUSIC_TYPE currentMusicMode = EMUSIC_TYPE.EMUSIC_SCENE;

    public AudioSource musicSource;
    public AudioSource voiceSource;
    /// <summary>
    /// Gap in seconds between scene tracks. Every playback start copies it into stopMusicTime,
    /// which UpdateMusic counts down once the current track has used up its plays.
    /// </summary>
    float sceneMusicDelay = 0.0f;
    float playMusicTime = 0.0f;
    float stopMusicTime = 0.0f;
    /// <summary>
    /// True from a music play request until its clip is playing. While it is set, PlayMusic(name,
    /// ...) returns at once and UpdateMusic waits, so a pending load is never overlapped.
    /// </summary>
    bool isSwitching = false;

    MusicItem current_music = null;
    MusicItem current_scene_music = null;
    /// <summary>
    /// Set only by PlayMusic(EMUSIC_TYPE) and cleared at the end of UpdateMusic, so it is true for
    /// exactly one UpdateMusic call after a mode change.
    /// </summary>
    bool musicDirty = false;

    /// <summary>
    /// Pending clip loads. Update starts the next one only after the running Load coroutine clears
    /// isLoading, so loads run strictly one after another.
    /// </summary>
    Queue<LoadItem> loadList = new Queue<LoadItem>();
    bool isLoading = false;

    List<MusicItem> bgMusicList = new List<MusicItem>();
    /// <summary>
    /// bgMusicChoose works as a shuffle bag: each picked entry is removed, and the bag is refilled
    /// from bgMusicList once empty, so every track plays once per round.
    /// </summary>
    List<MusicItem> bgMusicChoose = new List<MusicItem>();
    List<MusicItem> spMusicList = new List<MusicItem>();
    List<MusicItem> spMusicChoose = new List<MusicItem>();

    AudioSource[] soundSources = new AudioSource[MAX_AUDIOSOURCE_COUNT];
    /// <summary>
    /// Marks a pool source as reserved while its clip is still loading, because a source that is
    /// not yet playing would otherwise look free.
    /// </summary>
    bool[] sourceOccupy = new bool[MAX_AUDIOSOURCE_COUNT];
    float musicVol = 1.0f;
    float soundVol = 1.0f;
    EMUSIC_PLAY_MODE musicPlayMode = EMUSIC_PLAY_MODE.EMUSIC_PLAY_RANDOM;

    List<SoundPlayEvent> soundItems = new List<SoundPlayEvent>();
    List<SoundPlayEvent> removeList = new List<SoundPlayEvent>();

	/// <summary>
	/// 声音对应表
	/// </summary>
    public static Dictionary<byte, MaterialSound> materialSound = new Dictionary<byte, MaterialSound>();
    /// <summary>
    /// 声音对应表
    /// </summary>
    public class MaterialSound
    {
        public byte materialType = 1;
        public string soundName = string.Empty;
        public float soundDuration = -1f;
    }

	/// <summary>
	/// 读取声音对应表
	/// 格式： 表面材质类型ID（帧）-声音名称-持续时间（秒）
	/// </summary>
    public static void LoadMaterialSound(Message msg)
    {
        // Reads a short count, then for each entry a byte material id, a string sound name and a
        // float duration. Every entry is read even when its id is already stored, which keeps the
        // message position right, but the first entry stored for an id wins.
        short materialCount = msg.GetShort();
        for (int i = 0; i < materialCount; ++i)
        {
            MaterialSound node = new MaterialSound();
            node.materialType = msg.GetByte();
            node.soundName = msg.GetString();
            node.soundDuration = msg.GetFloat();
            if (!materialSound.ContainsKey(node.materialType))
            {
                materialSound.Add(node.materialType, node);
            }
        }
    }

    /// <summary>
    /// Writes straight to musicSource, so it depends on Start having created that source;
    /// MusicFadeUpdate later multiplies its own fade factor by this value.
    /// </summary>
    public float musicVolume
    {
        get { return musicVol; }
        set
        {
            musicVol = value;
            musicSource.volume = musicVol;
        }
    }

    public float soundVolume
    {
        get { return soundVol; }
        set 
        {
            soundVol = value;
            // Applies the new volume to every AudioSource found in the scene except the music
            // source, which includes the voice source and sources on other objects.
            AudioSource[] roleSources = GameObject.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
            foreach (AudioSource source in roleSources)
            {
                if (source != this.musicSource)
                {
                    source.volume = this.soundVol;
                }
            }
        }
    }

    void Start()
    {
        for (int i = 0; i < soundSources.Length; ++i)
        {
            soundSources[i] = gameObject.AddComponent<AudioSource>();
        }

        musicSource = gameObject.AddComponent<AudioSource>();
        voiceSource = gameObject.AddComponent<AudioSource>();
        LoadSoundValue();
    }

    /// <summary>
    /// Config offers only on or off, so each volume ends up as exactly 1 or 0.
    /// </summary>
    public void LoadSoundValue()
    {
        bool isPlayMusic = Config.GetIsMusic();
        bool isPlaySound = Config.GetIsSoundEffect();
        if (isPlayMusic)
        {
            musicVolume = 1.0f;
        }
        else
        {
            musicVolume = 0.0f;
        }
        if (isPlaySound)
        {
            soundVolume = 1.0f;
        }
        else
        {
            soundVolume = 0.0f;
        }
    }

    void Update()
    {
        UpdateSound();
        UpdateMusic();
        MusicFadeUpdate();

        if (!isLoading && loadList.Count > 0)
        {
            LoadItem item = loadList.Dequeue();
            isLoading = true;
            StartCoroutine(Load(item.name, item.audioType, item.autoPlay, item.volume, item.start, item.source,item.remain));
        }
    }

    void UpdateSound()
    {
        if (soundItems.Count < 1) return;

        // Counts each timed effect down by the frame time and stops its source once the count
        // passes zero. Removals are collected in removeList because soundItems cannot change while
        // it is being enumerated.
        foreach (SoundPlayEvent node in soundItems)
        {
            node.remain -= Time.deltaTime;
            if (node.remain < 0)
            {
                StopSound(node.source);
                removeList.Add(node);
            }
        }

        foreach (SoundPlayEvent node in removeList)
        {
            soundItems.Remove(node);
        }

        removeList.Clear();
    }

    void UpdateMusic()
    {
        switch (currentMusicMode)
        {
            case EMUSIC_TYPE.EMUSIC_SCENE:
                // Acts only while the music source is silent and no load is pending; a track that
                // is playing or loading is left alone.
                if (!musicSource.isPlaying && !isSwitching)
                {
                    // A new track is chosen only after the current one has used all its plays and
                    // the stopMusicTime gap has run out. PlayMusic(EMUSIC_TYPE) zeroes that gap,
                    // so the first pick after a mode change is immediate.
                    if (current_scene_music == null || current_scene_music.loopTimes == 0)
                    {
                        stopMusicTime -= Time.deltaTime;
                        if (stopMusicTime <= 0 && bgMusicList.Count > 0)
                        {
                            if (bgMusicChoose.Count < 1)
                            {
                                bgMusicChoose = new List<MusicItem>(bgMusicList);
                            }

                            // Random mode takes any index from the bag; any other mode takes index
                            // 0, so tracks play in list order.
                            int index = 0;
                            if (musicPlayMode == EMUSIC_PLAY_MODE.EMUSIC_PLAY_RANDOM)
                            {
                                index = UnityEngine.Random.Range(0, bgMusicChoose.Count);
                            }

                            // A copy is taken so that decrementing loopTimes leaves the template
                            // in bgMusicList unchanged. A track already known to have failed gets
                            // zero plays, so the next frame picks another.
                            current_scene_music = new MusicItem(bgMusicChoose[index]);
                            bgMusicChoose.RemoveAt(index);

                            if (loadFailedList.Contains(current_scene_music.name))
                            {
                                current_scene_music.loopTimes = 0;
                            }
                        }
                    }
                    else if (!loadFailedList.Contains(current_scene_music.name))
                    {
                        // Playback starts on a frame after the pick. Negative loopTimes loops
                        // forever; otherwise each pass plays the track once and lowers the count.
                        // For example, a count of 2 plays twice, reaching 0 during the second
                        // play, which enables the fade-out.
                        if (current_scene_music.loopTimes < 0)
                        {
                            PlayMusic(current_scene_music.name, true, 0f, 0f);
                        }
                        else
                        {
                            PlayMusic(current_scene_music.name, false, 0f, 0f);
                            current_scene_music.loopTimes--;
                        }
                    }
                    current_music = current_scene_music;
                }
                break;
            case EMUSIC_TYPE.EMUSIC_FINISH:
                // On the frame the mode changes to finish, the jingle plays once at full music
                // volume. After that, once a second has passed since the request and nothing is
                // playing, scene music resumes; the wait covers the time the jingle spends
                // loading.
                if (musicDirty)
                {
                    current_music = new MusicItem("yx_ui_tongguan", 1, 0.0f, 0f, 0f);
                    PlayMusic(current_music.name, false, 0f, musicVol);
                }
                else if (Time.time - playMusicTime > 1.0f && !musicSource.isPlaying)
                {
                    PlayMusic(EMUSIC_TYPE.EMUSIC_SCENE);
                }
                break;
            case EMUSIC_TYPE.EMUSIC_BOSS:
                if (!musicSource.isPlaying && !isSwitching)
                {
                    // A boss track is picked at random from the full list each time and is always
                    // looped. With no boss tracks, current_music is null and fades are skipped.
                    if (spMusicList.Count > 0)
                    {
                        current_music = spMusicList[UnityEngine.Random.Range(0, spMusicList.Count)];
                        PlayMusic(current_music.name, true, 0f, 0f);
                    }
                    else
                    {
                        current_music = null;
                    }
                }
                break;
            case EMUSIC_TYPE.EMUSIC_LOGIN:
                if (!musicSource.isPlaying && !isSwitching)
                {
                    current_music = new MusicItem("yy_feijian", -1, 0.0f, 3f, 3f);
                    PlayMusic(current_music.name, true, 0f, 0f);
                }
                break;
            case EMUSIC_TYPE.EMUSIC_ROLE:

                break;
            case EMUSIC_TYPE.EMUSIC_STOP:
                current_music = null;
                StopMusic();
                break;
        }

        musicDirty = false;
    }

    void MusicFadeUpdate()
    {
        if (current_music == null || !musicSource.isPlaying)
        {
            return;
        }
        float vol = 1.0f;
        // Fade-in follows the playback position: fadeIn 10 at 4 seconds gives 0.4. Once the level
        // passes 1, the item leaves the starting state for good; with fadeIn 0 it stays starting
        // at full level.
        if (current_music.starting)
        {
            if (current_music.fadeIn != 0)
            {
                vol = musicSource.time / current_music.fadeIn;
                if (vol > 1.0f)
                {
                    vol = 1.0f;
                    current_music.starting = false;
                }
            }
        }
        else
        {
            // Fade-out applies only on the last play (loopTimes 0). For example, a 120-second clip
            // with fadeOut 10 gives 5/10 = 0.5 at 115 seconds and reaches 0 at the end.
            if (current_music.loopTimes == 0 && current_music.fadeOut != 0)
            {
                float delta = musicSource.clip.length - musicSource.time;
                vol = delta / current_music.fadeOut;
                if (vol > 1.0f) vol = 1.0f;
            }
        }

        // Ducks the music under voice lines. When the voice starts, the level slides to 0.1 over
        // 0.3 seconds from start_switch, and it slides back when the voice stops. Mathf.Lerp
        // clamps its factor, so the level holds after 0.3 seconds.
        if (vol > 0.1f && voiceSource.volume > 0f)
        {
            if (voiceSource.isPlaying)
            {
                if (!is_voice_playing)
                {
                    start_switch = Time.time;
                }
                vol = Mathf.Lerp(vol, 0.1f, (Time.time - start_switch) / 0.3f);
            }
            else
            {
                if (is_voice_playing)
                {
                    start_switch = Time.time;
                }
                vol = Mathf.Lerp(0.1f, vol, (Time.time - start_switch) / 0.3f);
            }
            is_voice_playing = voiceSource.isPlaying;
        }
        
        // The user volume is applied last, so a muted music setting silences every fade.
        musicSource.volume = vol * musicVol;
    }

    /// <summary>
    /// 设置场景背景音乐List
    /// </summary>
    public void SetSceneMusics(string[] bgMusics, string[] spMusics
        , EMUSIC_PLAY_MODE playMode = EMUSIC_PLAY_MODE.EMUSIC_PLAY_RANDOM, float playDelay = 0f)
    {
        StopMusic();
        bgMusicList.Clear();
        spMusicList.Clear();
        bgMusicChoose.Clear();
        spMusicChoose.Clear();

        if (bgMusics != null)
        {
            // Each entry is "name" or "name:count"; for example, "track:3" plays three times per
            // pick. Entries with an empty name are skipped, a count that is not a number keeps the
            // default of 2, and scene tracks use 10-second fades.
            foreach (string node in bgMusics)
            {
                string[] list = node.Split(new char[] { ':' });
                int hz = 2;
                if (list == null || list.Length < 1
                    || list[0].Length < 1)
                {
                    continue;
                }

                if (list.Length > 1)
                {
                    try
                    {
                        hz = int.Parse(list[1]);
                    }
                    catch (FormatException e)
                    {
                        //播放单元次数默认为2次
                    }                    
                }
                MusicItem audio = new MusicItem(list[0], hz, 0f, 10f, 10f);
                bgMusicList.Add(audio);
                bgMusicChoose.Add(audio);
            }
        }
        
        if (spMusics != null)
        {
            foreach (string node in spMusics)
            {
                string[] list = node.Split(new char[] { ':' });
                // Boss entries default to -1, which means loop forever, and use 5-second fades.
                int hz = -1;
                if (list == null || list.Length < 1
                    || list[0].Length < 1)
                {
                    continue;
                }

                if (list.Length > 1)
                {
                    try
                    {
                        hz = int.Parse(list[1]);
                    }
                    catch (FormatException e)
                    {
                    }
                }
                MusicItem audio = new MusicItem(list[0], hz, 0f, 5f, 5f);
                spMusicList.Add(audio);
                spMusicChoose.Add(audio);
            }
        }

        // Ending in stop mode means a later PlayMusic(EMUSIC_TYPE) is never ignored as a repeat of
        // the current mode.
        currentMusicMode = EMUSIC_TYPE.EMUSIC_STOP;
        musicPlayMode = playMode;
        sceneMusicDelay = playDelay;
        current_scene_music = null;
        current_music = null;
    }

    public void PlayMusic(EMUSIC_TYPE musicType)
    {
        if (currentMusicMode == musicType) return;

        stopMusicTime = 0.0f;
        StopMusic();
        musicDirty = true;
        currentMusicMode = musicType;

        if (musicSource)
        {
            //先不播放音乐，等加载完毕后，由update逐渐提升音量
            if (currentMusicMode == EMUSIC_TYPE.EMUSIC_SCENE || currentMusicMode == EMUSIC_TYPE.EMUSIC_BOSS)
            {
                musicSource.volume = 0.0f;
            }
            else
            {
                musicSource.volume = musicVolume;
            }
        }
    }

    public void OnEnterBossArea(DomeUnitCore unit, bool is_in)
    {
        // Only entering the area switches to boss music; leaving changes nothing here.
        if (is_in)
        {
            PlayMusic(EMUSIC_TYPE.EMUSIC_BOSS);
        }
    }

    /// <summary>
    /// 播放音效
    /// start: 前多少秒数
    /// remain: 剩余多少秒数, 填0表示回音只播放一次. 小于0表示无限循环. 大于0表示停止声音
    /// </summary>
    public int PlaySound(string name, float start = 0.0f, float remain = 0f)
    {
        return PlaySound(name, false, start, remain);
    }    

    int PlaySound(string name, bool loop, float start = 0.0f, float remain = 0f)
    {
        // Returns -1 without playing for an empty name, a start later than a positive remain, a
        // name that failed to load before, or a full pool. Otherwise it returns the pool index,
        // which StopSound accepts.
        if (name == null || name.Length < 1 ||
            (remain > 0 && start > remain) ||
            loadFailedList.Contains(name)) return -1;

        int source = GetAudioSourceIndex();
        if (source == -1) return -1;

        // The source is reserved before branching. A cached clip releases the reservation right
        // after Play, while an uncached one keeps it until Load finishes, so no other sound takes
        // that source meanwhile.
        sourceOccupy[source] = true;
        if (soundDictionary.ContainsKey(name))
        {
            soundSources[source].volume = soundVolume;
            soundSources[source].clip = soundDictionary[name].audioClip;
            // Looping is decided by remain. With a 2-second clip, remain 5 loops and UpdateSound
            // stops it after 5 seconds, remain 1 plays once and is cut at 1 second, and a negative
            // remain loops until stopped.
            soundSources[source].loop = remain > soundSources[source].clip.length || remain < 0;
            soundSources[source].Play();
            soundSources[source].time = start;

            sourceOccupy[source] = false;
            // lastPlay records when the sound ends: now plus the clip length for a single play,
            // now plus remain for a timed play, or the negative remain itself for an endless one.
            if (remain == 0)
            {
                soundDictionary[name].lastPlay = Time.time + soundSources[source].clip.length;
            }
            else if (remain > 0)
            {
                soundDictionary[name].lastPlay = Time.time + remain;
                soundItems.Add(new SoundPlayEvent(source, remain));
            }
            else
            {
                soundDictionary[name].lastPlay = remain;
            }
        }
        else
        {
            LoadSound(name, EAUDIO_TYPE.EAUDIO_SOUND, true, soundVolume, start, source, remain);
        }

        return source;
    }
    
    private int GetAudioSourceIndex()
    {
        // 在保证声音不立即停止的情况下
        // 选择其中一个没有播放的AudioSource
        int source = -1;
        for (int i = 0; i < MAX_AUDIOSOURCE_COUNT; ++i)
        {
            if (soundSources[i].isPlaying) continue;
            // 获取最直接的空闲AudioSource 若未找到空闲 则不播放
            if (sourceOccupy[i] == true) continue;
            source = i;
            break;
        }

        return source;
    }

    /// <summary>
    /// Plays an already loaded clip with the same pool search and remain rules as the named
    /// overload, but without the cache, the load queue or lastPlay.
    /// </summary>
    public int PlaySound(AudioClip clip, float start = 0.0f, float remain = 0f)
    {
        if (clip == null) return -1;

        int source = -1;
        for (int i = 0; i < MAX_AUDIOSOURCE_COUNT; ++i)
        {
            if (soundSources[i].isPlaying) continue;
            if (sourceOccupy[i] == true) continue;
            source = i;
            break;
        }
        if (source < 0) return -1;

        soundSources[source].volume = soundVolume;
        soundSources[source].clip = clip;
        soundSources[source].loop = remain > soundSources[source].clip.length || remain < 0;
        soundSources[source].Play();
        soundSources[source].time = start;
        sourceOccupy[source] = false;

        if (remain > 0)
        {
            soundItems.Add(new SoundPlayEvent(source, remain));
        }
        
        return source;
    }
    /// <summary>
    /// Voice lines share one source, so a new line replaces the one playing. Uncached lines are
    /// queued with source -1, reserving no pool slot, and are cached in soundDictionary alongside
    /// effects.
    /// </summary>
    public void PlayVoice(string name)
    {
        if (name == null || name.Length < 1 ||
            loadFailedList.Contains(name)) return;

        if (soundDictionary.ContainsKey(name))
        {
            voiceSource.volume = soundVolume;
            voiceSource.clip = soundDictionary[name].audioClip;
            voiceSource.loop = false;
            voiceSource.time = 0;
            voiceSource.Play();
        }
        else
        {
            LoadSound(name, EAUDIO_TYPE.EAUDIO_VOICE, true, soundVolume, 0f, -1, 0f);
        }
    }
    public void PlayVoice(AudioClip audio_clip)
    {
        if (!audio_clip)
        {
            return;
        }
        voiceSource.volume = soundVolume;
        voiceSource.clip = audio_clip;
        voiceSource.loop = false;
        voiceSource.time = 0;
        voiceSource.Play();
    }
    public void StopSound(int source)
    {
        // Indexes outside the pool, such as the -1 that a failed PlaySound returns, are ignored.
        if (source < 0 || source >= MAX_AUDIOSOURCE_COUNT) return;

        soundSources[source].Stop();
    }

    private void PlayMusic(string name, bool loop, float start, float volume)
    {
        if (name == null || name.Length < 1) return;

        if (isSwitching) return;
        isSwitching = true;

        StopMusic();
        if (musicDictionary.ContainsKey(name))
        {
            musicSource.volume = volume;
            musicSource.clip = musicDictionary[name].audioClip;
            musicSource.loop = loop;
            musicSource.Play();
            musicSource.time = start;
            stopMusicTime = sceneMusicDelay;
            isSwitching = false;
        }
        else
        {
            // The loop flag travels as remain: -1 makes Load loop the clip and 0 plays it once.
            // isSwitching stays set until Load ends.
            LoadSound(name, EAUDIO_TYPE.EAUDIO_MUSIC, true, volume, start, -1, loop?-1:0);
        }

        playMusicTime = Time.time;
    }

    public float CurrentMusicTime()
    {
        if (!musicSource || !musicSource.clip)
        {
            return 0.0f;
        }
        return musicSource.time;
    }

    private void StopMusic()
    {
        //尝试卸载所有音频占用内存
        musicSource.Stop();
        musicSource.clip = null;
        foreach (AudioInfo info in musicDictionary.Values)
        {
            GameObject.Destroy(info.audioClip);
        }
        musicDictionary.Clear();
    }

    public void UnLoadSound(string name)
    {
        if (name == null || name.Length < 1) return;

        // Load names each clip after its cache key, so this finds every pool source using the
        // clip; the voice source is not checked.
        foreach (AudioSource source in soundSources)
        {
            if (source.clip && source.clip.name == name)
            {
                source.Stop();
                source.clip = null;
            }
        }

        if (soundDictionary.ContainsKey(name))
        {
            soundDictionary[name].audioClip = null;
            soundDictionary.Remove(name);
        }
    }

    public void ClearAllAudio()
    {
        loadList.Clear();
        // A queued music load is dropped with the list, so nothing is left to release the guard.
        isSwitching = false;
        //先清除播放中的音频占用内存
        foreach (AudioSource source in soundSources)
        {
            source.Stop();
            source.clip = null;
        }
        musicSource.Stop();
        musicSource.clip = null;
        //尝试卸载所有音频占用内存
        foreach (AudioInfo info in soundDictionary.Values)
        {
            info.audioClip = null;
        }
        soundDictionary.Clear();
        foreach (AudioInfo info in musicDictionary.Values)
        {
            info.audioClip = null;
        }
        musicDictionary.Clear();
    }
    void OnApplicationQuit()
    {
        ClearAllAudio();
    }

    private void LoadSound(string name, EAUDIO_TYPE audioType, bool autoPlay, float volume, float start = 0f, int source = 0, float remain = 0f)
    {
        loadList.Enqueue(new LoadItem(name, audioType, autoPlay, volume, start, source, remain));
    }

    private IEnumerator Load(string name, EAUDIO_TYPE audioType, bool autoPlay, float volume, float start, int source = 0, float remain = 0f)
    {
        // Voice clips share the effects cache, so a name loaded as a voice can also be played as
        // an effect, and the other way round.
        Dictionary<string, AudioInfo> audioDictionarys = null;
        switch (audioType)
        {
            case EAUDIO_TYPE.EAUDIO_SOUND:
                audioDictionarys = soundDictionary;
                break;
            case EAUDIO_TYPE.EAUDIO_MUSIC:
                audioDictionarys = musicDictionary;
                break;
            case EAUDIO_TYPE.EAUDIO_VOICE:
                audioDictionarys = soundDictionary;
                break;
        }

        bool loaded = true;
        // The name may have been cached after this item was queued, for example by an earlier
        // duplicate request, and then the download is skipped.
        if (!audioDictionarys.ContainsKey(name))
        {
            // Each clip is an asset bundle under Resource.R_DIR + "au/" whose main asset must be
            // an AudioClip. A download error or any exception while unpacking puts the name on
            // loadFailedList, and the play methods refuse listed names from then on.
            string fileUrl = Resource.R_DIR + "au/" + name;
            WWW www = new WWW(fileUrl);
            yield return www;

            if (www.error == null)
            {
                try
                {
                    AssetBundle ab = www.assetBundle;
                    AudioInfo audioInfo = new AudioInfo();
                    audioInfo.assetBundle = ab;
                    audioInfo.audioClip = ab.mainAsset as AudioClip;
                    audioInfo.name = name;
                    audioInfo.audioClip.name = audioInfo.name;
                    audioDictionarys.Add(name, audioInfo);
                    // Unload assets and memory
                    audioInfo.assetBundle.Unload(false);
                }
                catch (Exception e)
                {
                    Debuger.LogError(e.Message);
                    loadFailedList.Add(name);
                    loaded = false;
                }
            }
            else
            {
                loadFailedList.Add(name);
                loaded = false;
            }
        }

        if (loaded && autoPlay)
        {
            AudioInfo audioInfo = audioDictionarys[name];
            if (audioType == EAUDIO_TYPE.EAUDIO_SOUND)
            {
                soundSources[source].volume = volume;
                soundSources[source].clip = audioInfo.audioClip;
                soundSources[source].loop = remain > soundSources[source].clip.length || remain < 0;
                soundSources[source].Play();
                soundSources[source].time = start;
                
                if (remain == 0)
                {
                    audioInfo.lastPlay = Time.time + soundSources[source].clip.length;
                }
                else if (remain > 0)
                {
                    soundItems.Add(new SoundPlayEvent(source, remain));
                    audioInfo.lastPlay = Time.time + remain;
                }
                else
                {
                    audioInfo.lastPlay = remain;
                }
            }
            else if (audioType == EAUDIO_TYPE.EAUDIO_MUSIC)
            {
                musicSource.volume = volume;
                musicSource.clip = musicDictionary[name].audioClip;
                musicSource.loop = remain > musicSource.clip.length || remain < 0;
                musicSource.Play();
                musicSource.time = start;
                stopMusicTime = sceneMusicDelay;
            }
            else
            {
                voiceSource.volume = volume;
                voiceSource.clip = audioInfo.audioClip;
                voiceSource.loop = false;
                voiceSource.time = 0;
                voiceSource.Play();
            }
        }

        // The reservation and the music guard are released on success and failure alike. isLoading
        // is cleared last so Update can start the next queued item.
        if (source != -1)
        {
            sourceOccupy[source] = false;
        }
        if (audioType == EAUDIO_TYPE.EAUDIO_MUSIC)
        {
            isSwitching = false;
        }
        isLoading = false;
    }

    public class AudioInfo
    {
        public AudioClip audioClip;
        public AssetBundle assetBundle;
        public string name = string.Empty;
        /// <summary>
        /// End time of the latest play, or the negative remain for an endless one.
        /// </summary>
        public float lastPlay = 0;
    }

    private class MusicItem
    {
        public string name = string.Empty;
        /// <summary>
        /// Negative loops forever, 0 means all plays are used, and a positive value is the number
        /// of plays left.
        /// </summary>
        public int loopTimes = 1;
        public float startTime = 0;
        public float fadeIn = 0;
        public float fadeOut = 0;
        public bool starting = true;

        public MusicItem(string name, int loopTimes, float startTime = 0, float fadeIn = 0f, float fadeOut = 0f)
        {
            this.name = name;
            this.loopTimes = loopTimes;
            this.startTime = startTime;
            this.fadeIn = fadeIn;
            this.fadeOut = fadeOut;
        }

        public MusicItem(MusicItem source)
        {
            name = source.name;
            loopTimes = source.loopTimes;
            fadeIn = source.fadeIn;
            fadeOut = source.fadeOut;
        }
    }

    private class LoadItem
    {
        public string name;
        public EAUDIO_TYPE audioType;
        public bool autoPlay;
        public float volume = 1.0f;
        public float start;
        /// <summary>
        /// Pool index reserved for an effect, or -1 for music and voice.
        /// </summary>
        public int source = 0;
        public float remain = 0f;

        public LoadItem(string name, EAUDIO_TYPE audioType, bool autoPlay, float volume, float start = 0, int source = 0, float remain = 0f)
        {
            this.name = name;
            this.audioType = audioType;
            this.autoPlay = autoPlay;
            this.volume = volume;
            this.start = start;
            this.source = source;
            this.remain = remain;
        }
    }

    private class SoundPlayEvent
    {
        public int source = -1;
        public float remain = -1.0f;

        public SoundPlayEvent(int s, float t)
        {
            source = s;
            remain = t;
        }
    }

    Dictionary<string, AudioInfo> soundDictionary = new Dictionary<string, AudioInfo>();
    Dictionary<string, AudioInfo> musicDictionary = new Dictionary<string, AudioInfo>();
    /// <summary>
    /// Names that failed to load. Nothing here removes them, so they are never retried.
    /// </summary>
    List<string> loadFailedList = new List<string>();

    bool is_voice_playing = false;
    /// <summary>
    /// Voice-ducking state: the previous frame's voice state and the time the current ramp began.
    /// </summary>
    float start_switch = 0f;
}
