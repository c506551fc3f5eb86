/*
 * Holds the animation tree reference of a player character.
 */
using UnityEngine;
using Framework;

public class PlayerCharacter : MonoBehaviour {
	
	public AnimationTree m_animTree;
}
