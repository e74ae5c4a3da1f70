/*
 * Runs the title screen. On start it loads the two sound-toggle sprites and shows the one matching
 * the saved sound setting on the "Setting" object. It then fades in unless a transition is already
 * running, starts the top BGM and title SE, hides both rectangle ads, shows the banner and logs
 * the screen. Button handlers move to stage select, toggle and save the sound setting, and play
 * the help open or close sounds.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Top : MonoBehaviour
{
	Sprite _imageOn;
	Sprite _imageOff;
	static Action dt;
	void Awake()
	{
        // Creating the save manager in Awake ensures SaveManager.Instance.Config exists when this
        // object's Start reads it.
        SaveManager.CreateInstance();
	} 
	void Start()
	{
		//画像読み込み
		_imageOn  = Resources.Load<Sprite>("top_btn_sound_on");
		_imageOff = Resources.Load<Sprite>("top_btn_sound_off");
		//Sound sprite
		Image iamgeSound = GameObject.Find("Setting").GetComponent<Image>();
		if (SaveManager.Instance.Config.IsSound)
		{
			iamgeSound.sprite = _imageOn;
		}
		else
		{
			iamgeSound.sprite = _imageOff;
		}

		//フェード中でなければフェードインする
		if (!FadeManager.Instance.IsTransition)
		{
			FadeManager.Instance.BlackIn(0.5f, () =>
			{
				//何もしない
			});
		}

		//BGM再生
		SoundManager.Instance.PlayBgm(SoundManager.Bgm.Top , 0.5f);

		//SE再生
		SoundManager.Instance.PlaySe(SoundManager.Se.Title);

		//デフォルトネイティブ広告非表示
		AdRectangle.Hide();
		AdRectangle2.Hide();

		AdMobBanner.BannerView.Show();  // スタートボタン下広告表示
		//解析用画面遷移送信
		
		Utility.AnalyticsScene("Top");
		
	}
	void Update()
	{
	}
	public void OnStart()
	{
		//ステージセレクトシーンへ
		StageManager.JumpSelectScene(false);

		//決定音
		SoundManager.Instance.PlaySe(SoundManager.Se.Decide);


		//マップ音をフェードアウト
		SoundManager.Instance.StopBgm(0.5f);

	}
	/// <summary>
	/// The flag is flipped and saved first, so the BGM volume and the icon both derive from the new
	/// value, e.g. sound on becomes volume 0 and the off sprite.
	/// </summary>
	public void OnSound()
	{
		//反転
		SaveManager.Instance.Config.IsSound = !SaveManager.Instance.Config.IsSound;
		//セーブ
		SaveManager.Instance.Save();

		//音ON/OFF
		SoundManager.Instance.BgmConfigVolume = SaveManager.Instance.Config.IsSound ? 1.0f : 0.0f;

		//決定音
		SoundManager.Instance.PlaySe(SoundManager.Se.Decide);

		//アイコン更新
		Image iamgeSound = GameObject.Find("Setting").GetComponent<Image>();
		if (SaveManager.Instance.Config.IsSound)
		{
			iamgeSound.sprite = _imageOn;
		}
		else
		{
			iamgeSound.sprite = _imageOff;
		}
	}
	public void OnHelp(bool show)
	{
		//SE再生
		if (show)
		{
			SoundManager.Instance.PlaySe(SoundManager.Se.Decide);
		}
		else
		{
			SoundManager.Instance.PlaySe(SoundManager.Se.Cancel);
		}
	}
}
