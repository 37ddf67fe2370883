/*
 * A piece of food on the field. OnCreated places it, randomly mirrors it, and plays the Acorn,
 * Apple or Carrot clip for type 0, 1 or 2. TakenByPlayer transfers ownership: it clears the
 * previous owner's reference, reparents the food onto the new player and records it there.
 */
using UnityEngine;

public class Food : MonoBehaviour
{
	public Player playerOwner;
	private int type;
	
	public bool isDead;
	
	private tk2dSpriteAnimator animator;
	/// <summary>
	/// Seconds a baby needs to eat this food after delivery; Baby.Update reads it.
	/// </summary>
	public float timeToEatMe = 1;
	
    public void OnCreated(Vector3 Position, int Type)
    {
		GameManager.GetInstance().soundManager.PlaySound("sfx/FoodAppear", 1.0f);
		
        transform.localPosition = Position;
        type = Type;

        // Randomly flip scale
        if (UnityEngine.Random.Range(0.0f, 1.0f) < 0.5f)
        {
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }

        animator = GetComponent<tk2dSpriteAnimator>();
        if (type == 0)
        {
            animator.Play("Acorn");
        }
        else if (type == 1)
        {
            animator.Play("Apple");
        }
        else if (type == 2)
        {
            animator.Play("Carrot");
        }
    }
	
	public void TakenByPlayer(Player player)
	{
		GameManager.GetInstance().soundManager.PlaySound("sfx/FoodPickup", 1.0f);
		
		// if carrot, update sprite accordingly
		if(type == 2)
			animator.Play("CarrotFull");
			
		// Remove from the other player
		if(playerOwner != null)
			playerOwner.OnFoodStolen();

		playerOwner = player;
		gameObject.transform.parent = playerOwner.transform;
		gameObject.transform.localPosition = new Vector3(0, 0, ZDepths.FOOD);
		playerOwner.foodIAmHolding = this;
    }
}
