/*
 * Only holds a public array of tile objects; Start is empty.
 */
using UnityEngine;

public class Train : MonoBehaviour {

    public GameObject[] tiles;


    void Start () {
	
	}
	
	
    
}
