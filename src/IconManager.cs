/*
 * Plays the particle system found on the assigned explosion object whenever the A key is pressed.
 */
using UnityEngine;

public class IconManager : MonoBehaviour {
    public GameObject _explosion;

    private ParticleSystem _particle;	

	void Start ()
    {
        _particle = _explosion.GetComponent<ParticleSystem>();

	}
	
	void Update ()
    {
        if (Input.GetKeyDown("a"))
        {
            _particle.Play();
        }
    }
}
