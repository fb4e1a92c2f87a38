/*
 * On Start, spawns a copy of the MapPlane prefab at the origin, scaled to (0.1, 1, 0.1), with
 * ReferenceMat applied and its colour set to black.
 */
using UnityEngine;

public partial class PlaneCreater : MonoBehaviour {
	[Header("Map Plane")]
	public GameObject MapPlane;
	public Material ReferenceMat;

	private GameObject plane;

	void Start () {
		CreateMapPlane ();
	}

	void CreateMapPlane()
	{
		plane = Instantiate(MapPlane);
		plane.transform.localPosition = Vector3.zero;
		plane.transform.localScale = new Vector3 (1.0f,10.0f,1.0f)/10.0f;
		plane.GetComponent<Renderer>().material = ReferenceMat;
		plane.GetComponent<Renderer> ().material.color = Color.black;
	}
}
