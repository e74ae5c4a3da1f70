using UnityEngine;

/// <summary>
/// ワープ。Two gates with the same No are a pair.
/// </summary>
public class GimmickWarp : GimmickBase
{
	public int No;

	protected override void Start()
	{
		base.Start();

		//ペアを探せるように登録
		Singleton<WarpManager>.Instance.Add(this);
	}
}
