using UnityEngine;

public class UpdateSprite : MonoBehaviour {
	public Sprite m_sprite;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//Damn this hack
		m_sprite.SetColor(m_sprite.color);
	}
}
