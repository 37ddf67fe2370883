/*
 * A decorative cloud that starts at one horizontal edge with a random sprite, height and speed. It
 * drifts across the screen and raises isDead when it reaches either edge.
 */
using System;
using UnityEngine;

public class Cloud : MonoBehaviour
{
    // Constants
    private const int LEFT_BOUND = -300;
    private const int RIGHT_BOUND = 1300;

    // Vars
    private float speed;
    public bool isDead;

    void Start()
    {
        tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
        if (UnityEngine.Random.Range(0.0f, 1.0f) < 0.5f)
        {
            sprite.SetSprite("cloud1");
        }
        else
        {
            sprite.SetSprite("cloud2");
        }

        if (UnityEngine.Random.Range(0.0f, 1.0f) < 0.5f)
        {
            // The integer overload of Random.Range excludes the maximum, so y runs from 50 to 699.
            // Speed is in units per frame.
            transform.position = new Vector3(LEFT_BOUND, UnityEngine.Random.Range(50, 700), ZDepths.CLOUDS);
            speed = UnityEngine.Random.Range(1.0f, 4.0f);
        }
        else
        {
            transform.position = new Vector3(RIGHT_BOUND, UnityEngine.Random.Range(50, 700), ZDepths.CLOUDS);
            speed = -UnityEngine.Random.Range(1.0f, 4.0f);
        }
    }
	
	void Update()
    {
        transform.position = new Vector3(transform.position.x + speed, transform.position.y, transform.position.z);

        // Position moves before this check, so a cloud spawned exactly on a bound survives. For
        // example, at speed 2 starting from -300 it lasts 800 frames.
        if (transform.position.x <= LEFT_BOUND || transform.position.x >= RIGHT_BOUND)
        {
            isDead = true;
        }
	}
}
