/// <summary>
/// Names the game refers to by constant.
/// </summary>
public static class Config
{
	//シーン名
	public static class Scene
	{
		public const string Init = "Init";
		public const string Top = "Top";
	}
}
