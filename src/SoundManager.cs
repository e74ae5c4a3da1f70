/*
 * Persistent audio singleton that builds pools of AudioSources at Awake and plays background music
 * and sound effects from them. Each enum value maps by position to an entry of PoolBgm or PoolSe,
 * whose Num sets how many sources are made for that clip. PlayBgm and StopBgm set up a fade that
 * UpdateBgm advances each frame along BgmCurve, scaled by BgmConfigVolume. PlaySe picks the first
 * idle source for a sound and returns its index, which StopSe and PlayingSe use to address that
 * source.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : Singleton<SoundManager>
{
	public enum Bgm
	{
		Top,
		Select,
		Game,
		Clear,
		None
	}

	public enum Se
	{
		Decide,
		Cancel,
		GameStart,
		Goal,
		Die,
		Switch,
		Warp,
		Title
	}

	[System.Serializable]
	public class SoundPool
	{
		public AudioClip Clip;
		public int		 Num;
	}

	private enum VolumeFade
	{
		None,
		In,
		Out,
	}

	public AnimationCurve	BgmCurve;
	public SoundPool[]		PoolBgm;
	public SoundPool[]		PoolSe;

	private readonly string NameBgmObj = "Bgm";
	private readonly string NameSeObj  = "Se";

	private Dictionary<Bgm, List<AudioSource>> _Bgm = new Dictionary<Bgm, List<AudioSource>>();
	private Dictionary<Se, List<AudioSource>>  _Se	= new Dictionary<Se, List<AudioSource>>();

	private float			_BgmFadeTime;
	private VolumeFade		_BgmVolFade;
	private float			_BgmCurveTimer;
	private float			_DefaultBgmVolume		= 1f;
	private AudioSource		_CurrentBgm;
	private int				_PlayingBgm				= (int)Bgm.None;

	public float			BgmConfigVolume {
		get;
		set;
	}

	public Bgm PlayingBgm {
		get { return (Bgm) _PlayingBgm; }
	}

	void Awake()
	{
		// A duplicate created later destroys itself, leaving the first instance, which is kept
		// across scene loads.
		if (Instance != this)
		{
			Destroy(this.gameObject);
			return;
		}

		DontDestroyOnLoad(this.gameObject);

		// Keys are assigned by incrementing from Top in PoolBgm order, so the inspector array must
		// list clips in enum order. Extra entries get numeric keys beyond the named values.
		Bgm type = Bgm.Top;
		Transform trans = transform.Find (NameBgmObj);
	
		//BGMオブジェクトの生成
		foreach (SoundPool pool in PoolBgm)
		{
			List<AudioSource> list = new List<AudioSource>();

			for (int i = 0; i < pool.Num; ++i) {
				AudioSource sound 	= trans.gameObject.AddComponent<AudioSource>();
				// Each source gets its own instantiated copy of the clip.
				sound.clip 			= (AudioClip) Instantiate(pool.Clip);
				sound.playOnAwake 	= false;
				sound.loop 			= true;
				list.Add(sound);
			}

			_Bgm.Add (type++, list);
		}

		Se type2 = Se.Decide;
		trans = transform.Find (NameSeObj);

		//SEオブジェクトの生成
		foreach (SoundPool pool in PoolSe)
		{
			List<AudioSource> list = new List<AudioSource>();

			for (int i = 0; i < pool.Num; ++i) {
				AudioSource sound 	= trans.gameObject.AddComponent<AudioSource>();
				sound.clip 			= (AudioClip) Instantiate(pool.Clip);
				sound.playOnAwake 	= false;

				list.Add(sound);
			}

			_Se.Add (type2++, list);
		}
	}

	void Start()
	{
		// BgmConfigVolume is 1 or 0 from the saved sound setting. It multiplies every BGM volume,
		// so 0 keeps music playing silently.
		BgmConfigVolume	= SaveManager.Instance.Config.IsSound ? 1f : 0f;
	}

	void Update()
	{
		UpdateBgm();
		UpdateSe();
	}

	public static void CreateInstance()
	{
		// Loads the SoundManager prefab from Resources only when no instance is found in the
		// scene.
		if (SoundManager.Instance == null)
		{
			GameObject prefab 	= Resources.Load<GameObject>("SoundManager");
			GameObject obj 		= Instantiate(prefab);
			obj.name			= "SoundManager";
		}
	}

	public void PlayBgm(Bgm bgm, float time)
	{
		if (bgm == Bgm.None)
			return;

		// A request for the BGM already playing is ignored, so the track does not restart.
		if (_PlayingBgm == (int) bgm)
			return;

		if (_CurrentBgm != null)
		{
			_CurrentBgm.Stop();
		}

		_PlayingBgm 	= (int)bgm;
		// Only the first pooled source for each BGM is ever used.
		_CurrentBgm 	= _Bgm[bgm][0];
		_CurrentBgm.Play();

		// With a positive time, volume starts at 0 and UpdateBgm fades it in over that many
		// seconds; otherwise it is set at once.
		if (time > 0)
		{
			_CurrentBgm.volume 	= 0;
			_BgmCurveTimer	 	= 0f;
			_BgmVolFade			= VolumeFade.In;
			_BgmFadeTime	 	= time;
		} else {
			_CurrentBgm.volume 	= (_DefaultBgmVolume * BgmConfigVolume);
			_BgmVolFade			= VolumeFade.None;
		}
	}

	public void StopBgm(float time)
	{
		// The playing id is cleared even when sound is off, so a later PlayBgm of the same track
		// will start it.
		_PlayingBgm 		= (int)Bgm.None;

		if (SaveManager.Instance.Config.IsSound)
        {
            if (time > 0)
            {
                _BgmCurveTimer = 0f;
                _BgmVolFade = VolumeFade.Out;
                _BgmFadeTime = time;
            }
            else if (_CurrentBgm)
            {
                _CurrentBgm.Stop();
            }
        }
	}

	public void PauseBgm()
	{
		// Pause and resume do nothing after StopBgm or before any PlayBgm, since _PlayingBgm is
		// None then.
		if (_PlayingBgm == (int)Bgm.None) return;
		_CurrentBgm.Pause ();
	}

	public void ResumeBgm()
	{
		if (_PlayingBgm == (int)Bgm.None) return;
		_CurrentBgm.UnPause();
	}

	public int PlaySe(Se type)
	{
		// A return of -1 means nothing played: sound is off, the type has no pool, or every source
		// is busy.
		if (SaveManager.Instance.Config.IsSound == false)
            return -1;

		//引数で渡された種類のSEリストから
		//再生中でないAudioSourceを探す
		try {
			// A type with no pool entry makes this lookup throw; the empty catch turns that into
			// -1.
			List<AudioSource> list 	= _Se[type];
			int ctr = 0;

			foreach (AudioSource source in list)
			{
				if (source.isPlaying == false)
				{
					source.Play();
					// The index is the source's position in its pool, e.g. 1 if source 0 is still
					// playing.
					return ctr;
				}
				++ctr;
			}
		}
		catch
		{
		}

		return -1;
	}

	public void StopSe(Se type, int index)
	{
		if (SaveManager.Instance.Config.IsSound == false)
			return;

		if (index < 0)
		{
			return;
		}
			
		try {
			// A missing type or out-of-range index throws here, and the exception is ignored.
			_Se[type][index].Stop();
		}
		catch
		{
		}
	}

	public bool PlayingSe(Se type, int index)
	{
		if (index < 0)
		{
			return false;
		}

		try {
			return _Se[type][index].isPlaying;
		}
		catch
		{
		}

		return false;
	}

	private void UpdateBgm()
	{
		// Does nothing until some BGM has been chosen.
		if (!_CurrentBgm)
			return;

		float volume = 0f;

		switch (_BgmVolFade)
		{
			case VolumeFade.In:
			{
				// The timer goes from 0 to 1 over _BgmFadeTime seconds, e.g. a 0.5 s fade at 60
				// fps adds about 0.033 per frame and finishes in about 30 frames.
				float speed 	= 1f / _BgmFadeTime;
				_BgmCurveTimer += Time.deltaTime * speed;
				if (_BgmCurveTimer >= 1)
				{
					//演出完了
					_BgmCurveTimer 	= 1;
					_BgmVolFade		= VolumeFade.None;
				}
				float curve 	= BgmCurve.Evaluate(_BgmCurveTimer);
				volume 			= curve * _DefaultBgmVolume;
			}
			break;

			case VolumeFade.Out:
			{
				float speed 	= 1f / _BgmFadeTime;
				_BgmCurveTimer += Time.deltaTime * speed;
				if (_BgmCurveTimer >= 1)
				{
					//演出完了
					_BgmCurveTimer 	= 1;
					_BgmVolFade		= VolumeFade.None;
					_CurrentBgm.Stop();
				}
				// Fade-out reads the curve backwards, from Evaluate(1) down to Evaluate(0), and
				// stops the source on the final step.
				float curve 	= BgmCurve.Evaluate(1f - _BgmCurveTimer);
				volume			= curve * _DefaultBgmVolume;
			}
			break;

			default:
			{
				// Without a fade, volume holds at the default while the source plays and drops to
				// 0 once it stops.
				if (_CurrentBgm.isPlaying)
					volume		= _DefaultBgmVolume;
			}
			break;
		}

		// The config volume is applied last on every frame, so a change to BgmConfigVolume shows
		// on the next frame.
		_CurrentBgm.volume = volume * BgmConfigVolume;
	}

	private void UpdateSe()
	{
	}

}
