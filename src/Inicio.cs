/*
 * Makes its object act as a button. Hovering swaps its renderer's material to mats[1], leaving
 * restores mats[0], and clicking loads scene escena1. mats needs at least two entries.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Inicio : MonoBehaviour {

    public Material[] mats;
    public GameObject btn;

    private Renderer btnRend;
    private Texture2D textNorm;
    private Texture2D textOver;
    
	// Use this for initialization
	void Start () {
        btn = this.gameObject;
        btnRend = this.GetComponent<Renderer>();
	}

    void OnMouseDown()
    {
        SceneManager.LoadScene("escena1");
    }

    void OnMouseEnter()
    {
        btnRend.material = mats[1];
    }

    void OnMouseExit()
    {
        btnRend.material = mats[0];
    }
}
