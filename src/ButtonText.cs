/*
 * Dims a button's label text while its parent Button is not interactable and restores white when
 * it is. Start picks the first state from the current interactable flag. Each frame only the
 * matching handler runs, watches for a change and swaps itself for the other.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// ボタンのテキスト表示管理
/// </summary>
public class ButtonText : MonoBehaviour 
{
    Button _Button;                             //!< ボタン
    Text _Text;                                 //!< テキスト
    Action _Update = Utility.Nothing;           //!< 更新
    readonly Color DisableColor = new Color( 1,1,1, 0.125f );       //!< 無効時の色

    /// <summary>
    /// 初期化
    /// </summary>
    void Start () 
	{
        _Text = GetComponent<Text>();
        // Expects a Text on this object and a Button on its parent.
        _Button = transform.parent.GetComponent<Button>();
        if ( _Button.interactable )
        {
            _Update = UpdateEnable;
        }
        else
        {
            _Text.color = DisableColor;
            _Update = UpdateDisable;
        }
    }

    /// <summary>
    /// 毎フレーム呼ばれる更新処理
    /// </summary>
    void Update () 
	{
        _Update();
	}

    /// <summary>
    /// 有効時の状態
    /// </summary>
    void UpdateEnable()
    {
        if ( !_Button.interactable )
        {
            _Text.color = DisableColor;
            _Update = UpdateDisable;
        }
    }

    /// <summary>
    /// 無効時の状態
    /// </summary>
    void UpdateDisable()
    {
        if ( _Button.interactable )
        {
            _Text.color = Color.white;
            _Update = UpdateEnable;
        }
    }
}
