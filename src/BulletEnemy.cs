/*
 * Moves the bullet toward its target each frame and, on arrival, damages the target and destroys
 * itself. SetTarget must come before the first Update, or the bullet destroys itself at once. The
 * parent setters stop it from hurting its shooter or the shooter's side.
 */
using UnityEngine;

/// <summary>
/// A soldier's bullet: flies to its target, hurts it (the player, or a soldier of the other side)
/// and goes.
/// </summary>
public class BulletEnemy : MonoBehaviour {

	public float speed = 40f;
	public int damage = 5;

	private GameObject mTarget;
	private string mParentTag;
	private GameObject mParentGameObject;

	public void SetTarget(GameObject target)
	{
		mTarget = target;
	}

	public void SetParent(string parentTag)
	{
		mParentTag = parentTag;
	}

	public void SetParentGameObject(GameObject parent)
	{
		mParentGameObject = parent;
	}

	void Update()
	{
		if(mTarget == null)
		{
			Destroy(gameObject);
			return;
		}

		Vector3 toTarget = mTarget.transform.position - transform.position;
		float step = speed * Time.deltaTime;
		// At speed 40 and 0.02 s a frame the step is 0.8, so a target 0.5 away is reached this
		// frame, not passed.
		if(toTarget.magnitude > step)
		{
			transform.position = transform.position + toTarget.normalized * step;
			return;
		}

		transform.position = mTarget.transform.position;
		HitTarget();
		Destroy(gameObject);
	}

	private void HitTarget()
	{
		if(mTarget.name == "PlayerPosition")
		{
			PlayerLogic.mInstance.PlayerDamage(damage);
			return;
		}

		Transform soldier = mTarget.transform.parent;
		if(soldier == null || soldier.gameObject == mParentGameObject || soldier.tag == mParentTag)
			return;
		enemyLogic enemy = soldier.GetComponent<enemyLogic>();
		if(enemy != null)
			enemy.ReceiveDamage(damage);
	}
}
