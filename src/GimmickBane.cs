using UnityEngine;

/// <summary>
/// バネ。Player reads Power as the impulse.
/// </summary>
public class GimmickBane : GimmickBase
{
	public float Power;
}
