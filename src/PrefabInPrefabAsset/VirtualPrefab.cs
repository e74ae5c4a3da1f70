/*
 * A placeholder component that also runs in edit mode. On an object whose name lacks the
 * >PrefabInPrefab prefix, it logs an error and removes only itself. Otherwise, during play, it
 * destroys its whole GameObject.
 */
using UnityEngine;

namespace PrefabInPrefabAsset
{
    /// <summary>
    /// VirtualPrefabのダミー情報をアタッチしておくスクリプト
    /// </summary>
    [ExecuteInEditMode]
    public class VirtualPrefab : MonoBehaviour 
    {
        /// <summary>
        /// 生成時呼ばれるイベント
        /// </summary>
        void Awake()
        {
            // VirtualPrefabから作成されていない場合はここで警告して削除しておく
            if ( !name.StartsWith(">PrefabInPrefab"))
            {
                Debug.LogError("This is dummy script." );
                DestroyImmediate( this );
                return;
            }

            // プレイ中も削除しておく
            if ( Application.isPlaying )
            {
                Destroy( gameObject );
            }
        }
    }
}
