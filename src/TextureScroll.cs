/*
 * Scrolls the renderer's main texture offset at a constant Speed plus a share of the main camera's
 * horizontal movement since the previous frame.
 */
using UnityEngine;

public class TextureScroll : MonoBehaviour
{
	public Vector2 Speed;
	MeshRenderer _Render;
	Vector2 _Speed;
	float _OldCameraPosX;

	void Start()
	{
		_Render = GetComponent<MeshRenderer>();

		_OldCameraPosX = Camera.main.transform.position.x;
	}
	void Update()
	{
		//カメラの移動量
		float camera_performance = Camera.main.transform.position.x - _OldCameraPosX;
		_OldCameraPosX = Camera.main.transform.position.x;

		//速度を常に足す.
		_Speed += Speed * Time.deltaTime;

		//カメラの移動量を足す
		_Speed.x += camera_performance * 0.04f;

		// Camera movement of 10 units adds 0.4 to the offset, and Repeat wraps totals such as 2.4
		// back to 0.4, keeping both axes within 0 to 1.
		float x = Mathf.Repeat(_Speed.x, 1.0f);
		float y = Mathf.Repeat(_Speed.y, 1.0f);
		_Render.material.SetTextureOffset("_MainTex", new Vector2(x, y));
	}
}
