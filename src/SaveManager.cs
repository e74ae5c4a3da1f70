/*
 * Persistent singleton that keeps config and per-stage progress and writes them to
 * Define.SAVE_FILE as fixed-size binary blocks. Awake destroys duplicates, creates and saves
 * default data when the file is missing, then loads. Save and Load walk the same layout, one
 * config block followed by one block per stage, and seek to each block's start so every record
 * begins at a fixed offset.
 */
using UnityEngine;
using System.IO;
using System;

public class SaveManager : Singleton<SaveManager>
{
	//! ステージ情報.コンフィグ情報.
	public StageData[] Stage = new StageData[STAGE_MAX];
	public ConfigData Config;

	//! デバッグ用.
	[Button("Save", "セーブ")]
	public int SaveButton;
	[Button("Load", "ロード")]
	public int LoadButton;
	[Button("Reset", "リセット")]
	public int ResetButton;

	//! バージョン.
	static long Version = 2;

	//! 分割数.
	private static readonly int CONFIG_SIZE = 256;
	/// <summary>
	/// Block sizes are in bytes: ConfigData writes 12 (one long and four bools) within its 256, and
	/// StageData writes 8 (four bools and an int) within its 32. Stage i therefore starts at 256 +
	/// 32*i, and 128 stages end at byte 4352.
	/// </summary>
	private static readonly int STAGE_SIZE = 32;
	private static readonly int STAGE_MAX = 128;

	//! 初期化.
	void Awake()
	{
		//singleton保証.
		if(Instance != this) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);

		//シミュレーターのファイルの有無で読み込みを分ける.
		if(!File.Exists(Define.SAVE_FILE)) {
			InitData();
		}
		
		//ロード.
		Load();
	}

	//! 開始.
	void Start()
	{
	}

	//! 更新.
	void Update()
	{
	}


	//セーブ.
	public void Save()
	{
		using(FileStream fs = new FileStream(Define.SAVE_FILE, FileMode.OpenOrCreate, FileAccess.Write)) 
		using(BinaryWriter w = new BinaryWriter(fs)) {
			int pos = 0;

			//コンフィグ情報.
			Config.Save(w);
			pos += CONFIG_SIZE;
			w.Seek(pos, SeekOrigin.Begin);

			//ステージ情報.
			foreach(StageData d in Stage) {
				d.Save(w);
				pos += STAGE_SIZE;
				w.Seek(pos, SeekOrigin.Begin);
			}
		}
	}

	//ロード.
	public void Load()
	{
		// Reset runs first, so defaults stay in place for whatever a missing, short or unreadable
		// file did not supply; the empty catch swallows every exception.
		Reset();
		try {
			using(FileStream fs = new FileStream(Define.SAVE_FILE, FileMode.Open, FileAccess.Read))
			using(BinaryReader r = new BinaryReader(fs)) {
				int pos = 0;

				//コンフィグ.
				Config.Load(r);
				pos += CONFIG_SIZE;
				fs.Seek(pos, SeekOrigin.Begin);

				//ステージ情報.
				foreach(StageData d in Stage) {
					d.Load(r);
					pos += STAGE_SIZE;
					fs.Seek(pos, SeekOrigin.Begin);
				}
			}
		} catch {}
	}

	//リセット.
	private void Reset()
	{
		Config = new ConfigData();
		Stage = new StageData[STAGE_MAX];
		for(int i = 0;i < STAGE_MAX;++i) {
			Stage[i] = new StageData();
		}
	}

	//! 新規でゲームを始める時にデータを作成.
	public void InitData()
	{
		Reset();
		// New data records the current Version, turns sound and push on and unlocks stage index 1
		// before writing the file.
		Config.Version = Version;
		Config.IsSound = true;
		Config.IsPush = true;

		//お試し機能.
		Stage[1].IsReleased = true;
		Save();

	}

	//! ゲームオブジェクト生成.
	public static void CreateInstance()
	{
		if(Instance == null) {
			GameObject go = new GameObject("SaveManager");
			// Adding the component runs its Awake, which creates or loads the save data.
			go.AddComponent<SaveManager>();
		}
	}

	//! デバッグ用.全ステージを解放してクリア済みにする.
	public void DebugStageAllClear()
	{
		foreach(StageData d in Stage) {
			d.IsReleased = true;
			d.IsClear = true;
		}
		Save();
	}

	//! データ構造 セーブ情報.
	[Serializable] //Viewから見えるように.
	public class ConfigData
	{
		public long Version;
		public bool IsSound = true;
		public bool IsPush = true;
		public bool IsReview;
		public bool IsTutorial;
		public void Save(BinaryWriter w)
		{
			w.Write(Version);
			w.Write(IsSound);
			w.Write(IsPush);
			w.Write(IsReview);
			w.Write(IsTutorial);
		}
		public void Load(BinaryReader r)
		{
			Version = r.ReadInt64();
			IsSound = r.ReadBoolean();
			IsPush = r.ReadBoolean();
			IsReview = r.ReadBoolean();
			IsTutorial = r.ReadBoolean();
		}

	};

	//! データ構造 ステージ情報.
	[Serializable] //Viewから見えるように.
	public class StageData
	{
		//! ステージに入れるようになったか.
		public bool IsReleased;
		//! ステージを攻略したか.
		public bool IsClear;
		//! ステージリトライ回数.
		public int RetryCount;
		//! サブメニューで新規解禁されているか.
		public bool IsNewMark = true;
		//! キャラクターの巨大化ギミック演出の済.
		public bool IsGrow;

		//! セーブ/ロード.
		public void Save(BinaryWriter w)
		{
			w.Write(IsReleased);
			w.Write(IsClear);
			w.Write(RetryCount);
			w.Write(IsNewMark);
			w.Write(IsGrow);
		}
		public void Load(BinaryReader r)
		{
			IsReleased = r.ReadBoolean();
			IsClear = r.ReadBoolean();
			RetryCount = r.ReadInt32();
			IsNewMark = r.ReadBoolean();
			IsGrow = r.ReadBoolean();
		}

		//! 静的メソッド.
		//! オブジェクト複製.
		public static void Copy(StageData src, ref StageData dest)
		{
			// dest is replaced through the ref with a new object holding copies of src's fields,
			// so later changes to one do not affect the other.
			dest = new StageData();
			dest.IsReleased = src.IsReleased;
			dest.IsClear = src.IsClear;
			dest.RetryCount = src.RetryCount;
			dest.IsNewMark = src.IsNewMark;
			dest.IsGrow = src.IsGrow;
		}
	};
}
