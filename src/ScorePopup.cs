/*
 * Pooled "+score" label that drifts at constantVelocity and grows from zero scale when scaleUpTime
 * is positive.
 */
using UnityEngine;

public class ScorePopup : ObjectPoolObj {
	// Properties
	public Vector3 constantVelocity;
	public float scaleUpTime;
	public SpriteText text;

	public void InitScore(int score, Vector3 position)
	{	
		if(score <= 0)
		{
			return;
		}

		myTransform.position = position;

		if(scaleUpTime > 0)
		{
			myTransform.localScale = Vector3.zero;
		}

		text.renderer.sortingOrder = 5;	// Should be above everything (except maybe the combos).
		text.text = "+" + score;
	}

	protected override void PoolObjUpdate()
	{
		base.PoolObjUpdate();
		if(gameObject.activeSelf)
		{
			if(constantVelocity != Vector3.zero)
			{
				myTransform.position += constantVelocity * Time.deltaTime;
			}
			
			if(myTransform.localScale != Vector3.one)
			{
				// MoveTowards limits the vector distance per frame to deltaTime/scaleUpTime, and
				// zero to one is a distance of about 1.73, so with scaleUpTime 0.5 growth takes
				// about 0.87 s.
				myTransform.localScale = Vector3.MoveTowards(myTransform.localScale, Vector3.one, Time.deltaTime/scaleUpTime);
			}
		}
	}
}
