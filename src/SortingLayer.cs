/*
 * Applies a serialized sorting layer name and order to every Renderer on this GameObject, both in
 * the editor and at runtime. Awake and OnValidate push the inspector values through the LayerName
 * and OrderInLayer setters, which store each value and then update each renderer.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof(Renderer))]
public class SortingLayer : MonoBehaviour
{
	[SerializeField][SortingLayerAttribute]
	private string layerName = "Default";

	[SerializeField]
	private int orderInLayer = 0;

	private Renderer _renderer;

	void Awake ()
	{
		LayerName = layerName;
		OrderInLayer = orderInLayer;
	}

	void OnValidate(){
		LayerName = layerName;
		OrderInLayer = orderInLayer;
	}
		
	public string LayerName
	{
		get
		{
			return layerName;
		}
		set
		{
			layerName = value;

			Renderer[] renderes = this.GetComponents<Renderer>();
			foreach (Renderer r in renderes)
			{
				r.sortingLayerName = layerName;
			}
		}
	}

	public int OrderInLayer
	{
		get
		{ 
			return orderInLayer;
		}
		set
		{
			orderInLayer = value;

			Renderer[] renderes = this.GetComponents<Renderer>();
			foreach (Renderer r in renderes)
			{
				r.sortingOrder = orderInLayer;
			}
		}
	}
}

class SortingLayerAttribute : PropertyAttribute {}
