/*
 * Hides the star at index idx by deactivating it.
 */
using UnityEngine;

public class StarControl : MonoBehaviour {

	public GameObject[] star;

	public void StarMinus(int idx){
		star[idx].active = false;
	}
}
