/*
 * Registers warp gimmicks, pairs them by matching No, and keeps a per-warp cooldown in a parallel
 * list that Update counts down to zero. GetInteval returns a warp's current cooldown, then adds
 * 0.1 s, so a first call returns 0 and an immediate second returns 0.1.
 */
using UnityEngine;
using System.Collections.Generic;

public class WarpManager : Singleton<WarpManager>
{
	const float IntervalSec = 0.1f;
	List<GimmickWarp> _List = new List<GimmickWarp>();
	List<float> _ListInterval = new List<float>();

	void Start()
	{
	}
	void Update()
	{
		//連続転送インターバルの更新
		for (int i = 0; i < _ListInterval.Count; i++)
		{
			if (_ListInterval[i] <= 0.0f) continue;

			_ListInterval[i] = Mathf.Max(_ListInterval[i] - Time.deltaTime, 0.0f);
		}
	}
	public void Add(GimmickWarp warp)
	{
		_List.Add(warp);

		//連続転送防止にインターバル用にリストも増やしておく
		_ListInterval.Add(0);
	}
	//対になる物を取得
	public GimmickWarp GetPair(GimmickWarp org)
	{
		foreach (var warp in _List)
		{
			//自分達と違うもの
			if (warp == org) continue;

			//同じ番号が対
			if (warp.No == org.No) return warp;
		}
		// With no other warp of the same No, the warp is returned as its own pair.
		return org;
	}
	//連続転送防止のため、インターバル設定
	public float GetInteval( GimmickWarp warp )
	{
		float interval = 0.0f;

		//リストのインデックス取得
		int index = -1;
		for (int i = 0; i < _List.Count; i++)
		{
			if (_List[i] == warp)
			{
				index = i;
				break;
			}
		}

		if (index >= 0 && index < _ListInterval.Count)
		{
			//インターバル時間取得
			interval = _ListInterval[index];

			//インターバル(経過時間によってインターバルを引いて連続転送を防ぐ)
			_ListInterval[index] += IntervalSec;
		}

		return interval;
	}
}
