/*
 * Counts down the seconds given to Set, then invokes the stored callback and destroys its own
 * GameObject, so each Timer fires at most once.
 */
using UnityEngine;
using System;

public class Timer : MonoBehaviour
{
	float _Timer;
	Action _Callback;

	void Start()
	{
	}
	void Update()
	{
		//時間更新
		_Timer -= Time.deltaTime;
		if (_Timer <= 0)
		{
			//コールバックのイベント呼び出し
			_Callback();

			//削除
			GameObject.Destroy(gameObject);
		}
	}
	public void Set(float sec , Action cb)
	{
		_Timer = sec;
		_Callback = cb;
	}
}
