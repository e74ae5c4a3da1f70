/*
 * A stage-clear popup that swaps ads and handles the next-stage and back-to-menu buttons. Start
 * loads the current stage's collection sprite into the Share component and disables Next on the
 * last stage. Opening hides the footer banner and shows the rectangle ad at the Clear position
 * plus an interstitial. Disabling shows the footer again, hides the rectangle and reloads the
 * interstitial.
 */
using UnityEngine;

public class Clear : PopupBase
{
    void Start()
    {
        // PATH_COLLECTION pads the stage number to two digits, so stage 3 loads
        // collection_baby_03.
        string path = string.Format( Define.PATH_COLLECTION, Singleton<StageManager>.Instance.StageNo );
        Sprite sp = Resources.Load<Sprite>(path);

        Share share = GetComponent<Share>();
        share.SpriteCollection = sp;

        if ( Singleton<StageManager>.Instance.StageNo >= Singleton<StageManager>.Instance.StageMax )
        {
            _UI.transform.Find("Footer").Find("Next").GetComponent<UnityEngine.UI.Button>().interactable = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnDisable()
    {
        AdMobBanner.BannerView.Show();
        AdRectangle.Hide();

        AdInterstitial.LoadAd();
    }

    public override void OnOpen()
    {
        base.OnOpen();

        AdMobBanner.BannerView.Hide();
        AdRectangle.Show(AdRectangle.AdType.Clear);

        AdInterstitial.Show(AdInterstitial.Type.Default);
    }

    /// <summary>
    /// 次のステージへ
    /// </summary>
    public void OnNextStage()
    {
        // The button proceeds only while FadeManager reports IsTransition as true. Otherwise the
        // press is ignored.
        if ( !Singleton<FadeManager>.Instance.IsTransition )
        {
            return;
        }

        Singleton<FadeManager>.Instance.BlackOut(0.5f, ()=>
        {
            Singleton<StageManager>.Instance.JumpNextStage();
        });

        GameManager.IsLoadingEnable = true;
        Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
        Singleton<SoundManager>.Instance.StopBgm(0.5f);
        AdRectangle.Hide();
    }

    /// <summary>
    /// メニューへ戻る
    /// </summary>
    public void OnBackMenu()
    {
        if ( !Singleton<FadeManager>.Instance.IsTransition )
        {
            return;
        }

        Singleton<FadeManager>.Instance.BlackOut(0.5f, ()=>
        {
            StageManager.JumpSelectScene(interstitial:true);
        });

        Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
        Singleton<SoundManager>.Instance.StopBgm(0.5f);
        AdRectangle.Hide();
    }
}
