/*
 * Opening the game over popup hides the banner, shows the rectangle ad and a failed-type
 * interstitial; OnRetry, only with the screen clear, counts the retry, stops the music over 0.5 s
 * and reloads the stage.
 */
using UnityEngine;

public class GameOver : PopupBase
{
    public override void OnOpen()
    {
        base.OnOpen();

        // Same ads as Clear, with the game over types.
        AdMobBanner.BannerView.Hide();
        AdRectangle.Show(AdRectangle.AdType.GameOver);

        AdInterstitial.Show(AdInterstitial.Type.Failed);
    }

    /// <summary>
    /// リトライ
    /// </summary>
    public void OnRetry()
    {
        if ( !Singleton<FadeManager>.Instance.IsTransition )
        {
            return;
        }

        GameManager.RetryCount++;
        Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
        Singleton<SoundManager>.Instance.StopBgm(0.5f);
        AdRectangle.Hide();

        StageManager.Reload();
    }
}
