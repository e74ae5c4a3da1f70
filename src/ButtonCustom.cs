/*
 * Sets the pressed colour of a Button on the same object to a dark grey, then removes this
 * component, so it acts once at start.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ボタン押下時の表示の変更
/// </summary>
public class ButtonCustom : MonoBehaviour 
{
    /// <summary>
    /// スタート
    /// </summary>
    void Start () 
	{
        Button button = GetComponent<Button>();
        if ( button != null )
        {
            ColorBlock cb = button.colors;
            cb.pressedColor = new Color(0.2118f, 0.2118f, 0.2118f);
            button.colors= cb;
        }

        Destroy(this);
	}
	
    /// <summary>
    /// 毎フレーム呼ばれる更新処理
    /// </summary>
	void Update () 
	{
	}
}
