/*
 * Builds the stage select screen: a horizontally scrolling content area holding two pages of 4 by
 * 5 stage panels, one per stage up to StageMax. Update runs whichever delegate is in _Update.
 * UpdateWait picks a target page from the scroll velocity when the button is released, and
 * UpdateScroll slides the content to that page and then hands control back. _Page is the page on
 * screen and _PageTarget the page being moved to; SetButton refreshes the prev/next buttons
 * whenever _Page changes. If stage 1 has never been cleared, Start skips the screen and loads
 * stage 1 directly.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Select : MonoBehaviour {

	//画面の構成
	//全2ページ
	//1ページに4(横)*5(縦)
	private const int	MaxPage 	= 2;
	private const int	MaxW		= 4;
	private const int	MaxH		= 5;
	private const float	StartW 		= 192;
	private const float	StartH 		= -122f;
	private const float	PanelW 		= 184;
	private const float	PanelH 		= 184f;
	private const float	SpaceW 		= 48;
	private const float	SpaceH 		= 48f;
	/// <summary>
	/// PageW is the horizontal distance between pages; page n rests at content x = (n-1) * -PageW.
	/// </summary>
	private const float	PageW		= 1080f;
	private const float	ScrollSpeed = 3500f;
	/// <summary>
	/// ScrollVelocity is the flick threshold used by UpdateWait; ScrollSpeed is the movement in
	/// units per second used by UpdateScroll.
	/// </summary>
	private const float	ScrollVelocity = 500f;
	//

	public RectTransform		ScrollViewContent;
	public ScrollRect			ScrollRect;

	public Button				PrevButton;
	public Button				NextButton;

	public Text					TitleText;
	public GameObject			IconBaby;
	public GameObject			IconSelect;

	private System.Action		_Update = Utility.Nothing;
	private int 				_Page = 1;
	private int 				_PageTarget = 1;
	private List<StagePanel>	_ListPanel = new List<StagePanel>();

	void Awake()
	{
		#region UPDATE 2.2 INTERSTITIAL

        SaveManager.CreateInstance();

		// If stage 34 is released, stage 33 is released too, and the save is written immediately.
		if (SaveManager.Instance.Stage[34].IsReleased == true) {
			SaveManager.Instance.Stage[33].IsReleased = true;
			SaveManager.Instance.Save();
		}

		#endregion
	}

	void Start()
	{
		// A player who has not cleared stage 1 goes straight to stage 1 behind an instant
		// blackout, and none of the panel setup below runs.
		if (SaveManager.Instance.Stage[1].IsClear == false)
		{
			FadeManager.Instance.BlackOut (0f, null);
			StageManager.Instance.JumpStage(1);
		} else {
			if (FadeManager.Instance.IsTransition == false)
			{
				FadeManager.Instance.BlackIn (0.5f, () => {});
			}

			SetupStagePanel();
			_Update = UpdateWait;

			SetStartPage();
			SetButton();
			SetIcon();

			GameManager.IsLoadingEnable = true;

			SoundManager.Instance.PlayBgm (SoundManager.Bgm.Select, 0.5f);
			AdMobBanner.BannerView.Show();

			Utility.AnalyticsScene("Select");
		}
	}

	void Update()
	{
		_Update();
	}

	//ステージパネルのセットアップ
	private void SetupStagePanel()
	{
		GameObject prefabPanel = Resources.Load<GameObject> ("StagePanel");
		int ctr = 1;

		SaveManager.StageData[] data = SaveManager.Instance.Stage;
		_ListPanel.Clear();
		// Slot 0 holds null so that each _ListPanel index matches its stage number, which starts
		// at 1.
		_ListPanel.Add(null);

		for (int j = 0; j < MaxPage; ++j) {
			for (int i = 0; i < MaxH; ++i) {
				for (int k = 0; k < MaxW; ++k) {

					// The break leaves only the innermost loop, but ctr stays above StageMax, so
					// every later iteration breaks at once and no panel is made past StageMax.
					if (ctr > StageManager.Instance.StageMax) break;
					// no is a fresh local for each panel, so each click closure captures its own
					// stage number rather than the shared counter.
					int no = ctr++;

					GameObject obj 	        = Instantiate(prefabPanel);
					RectTransform trans	    = obj.GetComponent<RectTransform>();
			        obj.transform.SetParent(ScrollViewContent, false);
					// Example: stage 6 is j=0, i=1, k=1, giving x = 192 + 232 = 424 and y = -122 -
					// 232 = -354; the row step uses PanelW, which equals PanelH.
					trans.anchoredPosition	= new Vector2 (PageW * j + StartW + (PanelW+SpaceW)*k, StartH - (PanelW+SpaceW)*i);

					Transform lockTrans		= obj.transform.Find("Lock");
					Transform unlockTrans	= obj.transform.Find("Unlock");

					StagePanel panel 	    = obj.GetComponent<StagePanel>();

					unlockTrans.Find("Text").GetComponent<Text>().text = no.ToString();
					unlockTrans.GetComponent<Button>().onClick.AddListener (()=> {

						if (FadeManager.Instance.IsTransition == false) return;

						FadeManager.Instance.BlackOut (0.5f, ()=> {
							StageManager.Instance.JumpStage(no);
						});

						SoundManager.Instance.PlaySe (SoundManager.Se.Decide);
						SoundManager.Instance.StopBgm(0.5f);
					});

					//ステージ開放状況に依って状態変更
					if (data[no].IsReleased == true)
					{
						lockTrans.gameObject.SetActive (false);
					} else {
						unlockTrans.gameObject.SetActive (false);
					}

					if (panel != null)
					{
						panel.No = no;
					}

					_ListPanel.Add(panel);
					// The Perfect mark under Unlock is shown whenever the stage has been cleared.
					unlockTrans.Find("Perfect").gameObject.SetActive(data[no].IsClear);
				}
			}
		}

	}

	private void UpdateWait()
	{
		// Nothing is decided until mouse button 0 is released.
		if (Input.GetMouseButtonUp (0) == false) return;

		// posX is the distance past the last page boundary, e.g. content x -1300 gives -1300 %
		// 1080 = -220, so 220. Content resting exactly at 0 or -1080 gives 0, and no scroll
		// starts.
		int posX = System.Math.Abs((int)ScrollViewContent.localPosition.x % (int)PageW);

		if (posX != 0)
		{
			// A fast leftward drag (velocity below -500) targets the next page, and a fast
			// rightward one the previous page. Slower releases keep the target, and UpdateScroll
			// then settles the content by its position.
			if (ScrollRect.velocity.x < -ScrollVelocity)
			{
				_PageTarget++;
			} else if (ScrollRect.velocity.x > ScrollVelocity)
			{
				_PageTarget--;
			}

			_PageTarget = Mathf.Clamp (_PageTarget, 1, MaxPage);

			// Zeroing the ScrollRect velocity stops its inertia, so only UpdateScroll moves the
			// content from here on.
			ScrollRect.velocity = Vector2.zero;
			_Update = UpdateScroll;
		}
	}

	private void UpdateScroll()
	{
		RectTransform target = ScrollViewContent;
		Vector3 pos = target.localPosition;

		float speed 		= ScrollSpeed * Time.deltaTime;
		// targetPosist is the current page's resting x; minPosit and maxPosit lie half a page
		// (540) on either side of it.
		float targetPosist 	= (_Page-1) * -PageW;
		float minPosit 		= (_Page-1) * -PageW + -540f;
		float maxPosit		= (_Page-1) * -PageW +  540f;

		// posXupdate moves pos.x by spd. Once pos.x reaches or passes the target page's x in the
		// direction of travel, it snaps there, commits _Page and returns to UpdateWait.
		System.Action <float> posXupdate = spd =>
		{
			pos.x += spd;

			float ptarget = (_PageTarget-1) * -PageW;

			if (spd >= 0f && pos.x >= ptarget)
			{
				_Update = UpdateWait;
				_Page 	= _PageTarget;
				pos.x 	= ptarget;
				SetButton();
			} else 
			if (spd < 0f && pos.x <= ptarget)
			{
				_Update = UpdateWait;
				_Page 	= _PageTarget;
				pos.x 	= ptarget;
				SetButton();
			}
		};

		// Branch order: an explicit page change comes first. Otherwise a drag past half a page
		// retargets the neighbouring page, and a smaller drag springs back toward the current
		// page.
		if (_PageTarget < _Page)
		{
			posXupdate (speed);
		}
		else
		if (_PageTarget > _Page)
		{
			posXupdate (-speed);
		} else 
		if (pos.x >= maxPosit)
		{
			// Example: on page 2 (resting x -1080), content at x -500 is at or past maxPosit -540,
			// so the target becomes page 1 and the content moves right.
			if (_PageTarget != _Page-1)
			{
				_PageTarget = Mathf.Clamp (_Page-1, 1, MaxPage);
			}
			posXupdate (speed);
		} else
		if (pos.x <= minPosit)
		{
			if (_PageTarget != _Page+1)
			{
				_PageTarget = Mathf.Clamp (_Page+1, 1, MaxPage);
			}
			posXupdate (-speed);
		} else
		if (pos.x >= targetPosist)
		{
			// Within half a page, content right of the resting x moves left and content left of it
			// moves right, and each snaps on arrival.
			posXupdate (-speed);
		} else
		{
			posXupdate (speed);
		}

		// pos is a copy of localPosition, so it must be written back for the move to show.
		target.localPosition = pos;
	}

	private void SetButton()
	{
		// Both buttons are re-enabled first, clearing the state left by the previous page; then
		// page 1 disables Prev and the last page disables Next.
		PrevButton.interactable = true;
		NextButton.interactable = true;

		if (_Page == 1)
		{
			if (PrevButton.interactable)
			{
				PrevButton.interactable = false;
			}

		} else
		if (_Page == MaxPage)
		{
			if (NextButton.interactable)
			{
				NextButton.interactable = false;
			}
		}
	}

	private void SetIcon()
	{
		TitleText.text		= "ステージ選択";
		IconBaby.SetActive	(true);
		IconSelect.SetActive(false);
	}

	private void SetStartPage()
	{
		int max 		= StageManager.Instance.StageMax;

		// Scans down from StageMax for the highest released stage; if none is released, the loop
		// ends with max at 0.
		for (;max >= 1; --max)
		{
			if (SaveManager.Instance.Stage[max].IsReleased) break;
		}


		// There are 20 panels per page, e.g. highest released stage 23 gives 22 / 20 = 1, so page
		// 2; max 0 gives -1 / 20 = 0, so page 1.
		int page 		= (max - 1) / 20;
		_Page 			= Mathf.Clamp (page + 1, 1, MaxPage);
		_PageTarget 	= _Page;

		RectTransform trans 	= ScrollViewContent;
		Vector3 posit 			= trans.localPosition;
		// The content is placed directly at the page's resting x, with no scroll animation.
		posit.x = (_Page - 1) * -PageW;
		trans.localPosition = posit;
	}
		
	public void OnBack()
	{
		// SoundManager is kept across scene loads, so the BGM fade requested after the load call
		// still runs.
		StageManager.JumpTopScene(false);
		SoundManager.Instance.StopBgm(0.5f);
		SoundManager.Instance.PlaySe(SoundManager.Se.Decide);
	}

	public void OnPrevPage()
	{
		// The clamp makes Prev on page 1 do nothing but play the sound; scrolling starts only when
		// the target differs from the current page.
		_PageTarget = Mathf.Clamp (_Page-1, 1, MaxPage);

		if (_PageTarget != _Page) {
			_Update = UpdateScroll;
		}
		SoundManager.Instance.PlaySe(SoundManager.Se.Decide);
	}

	public void OnNextPage()
	{
		// This mirrors OnPrevPage in the other direction, capped at MaxPage.
		_PageTarget = Mathf.Clamp (_Page+1, 1, MaxPage);

		if (_PageTarget != _Page) {
			_Update = UpdateScroll;
		}

		SoundManager.Instance.PlaySe(SoundManager.Se.Decide);
	}

}
