/*
 * Moves a minimap marker each frame to match the player's world X/Z position relative to
 * map_centre.
 */
using UnityEngine;

public class MapScript : MonoBehaviour {

	public RectTransform borders;
	public RectTransform handler;
	public Transform player;

	public Vector2 map_centre;
	public Vector2 map_size;

	private Vector2 devider;
	public Vector2 magic_number = new Vector2(1.7f,1.7f);

	Vector2 tmpVect2 = new Vector2();

	public void Start()
	{
		// devider is world units per border pixel. For example, map_size 500 with a 250-pixel
		// border gives 2. With magic_number 1.7, a player 170 units east of the centre puts the
		// handler at x = 170 / (2 × 1.7) = 50.
		devider = new Vector2(map_size.x/borders.sizeDelta.x, map_size.y/borders.sizeDelta.y);
	}


	void SetHandlerPlace()
	{

		tmpVect2.Set(player.position.x, player.position.z);

		var tmp_vect = tmpVect2-map_centre;


		tmpVect2.Set(tmp_vect.x/(devider.x*magic_number.x), tmp_vect.y/(devider.y*magic_number.y));

		handler.anchoredPosition = tmpVect2;
	}

	void Update () 
	{
		SetHandlerPlace();
	}
}
