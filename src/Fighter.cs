/*
 * Plays one combatant. Update makes a jump rise and fall under hand-coded gravity and turns the
 * fighter to face the enemy that FightingInterface.Instance names, while scripts such as FighterAI
 * and AxeLeftRight call the move, jump, block and attack methods. Sounds come from
 * FightingInterface arrays, indexed by this fighter's GetIndex. A block lasts until the next move,
 * jump or attack clears the flag, and TakeDamage ignores hits while blocking or inactive. Respawn
 * restores health, the flags and the pose saved in Start.
 */
using UnityEngine;

public class Fighter : MonoBehaviour {

	public float Speed = 2;
	public bool AI = false;
	public int MaxHealth = 100;
	public int Health;
	public bool Active = true;
	public bool Rotated = false;

	public float Reach = 1.5f;
	public int AttackDamage = 10;
	public int SecondAttackDamage = 15;
	public int MagicDamage = 5;
	public float JumpSpeed = 5;

	private Vector3 spawnPosition;
	private Quaternion spawnRotation;
	private float verticalSpeed = 0;
	private bool blocking = false;
	private bool moving = false;
	private bool moved = false;

	void Awake ()
	{
		Health = MaxHealth;
	}

	// Use this for initialization
	void Start ()
	{
		spawnPosition = transform.position;
		spawnRotation = transform.rotation;
	}

	// Update is called once per frame
	void Update ()
	{
		// Jump and fall back, there is no physics engine
		if(verticalSpeed > 0 || transform.position.y > spawnPosition.y)
		{
			// With JumpSpeed 5 and a step of 1/60 s, the speed drops by about 0.16 each frame, so
			// the rise lasts about 31 frames and peaks about 1.2 units up.
			verticalSpeed -= 9.81f*Time.deltaTime;
			transform.position += new Vector3(0, verticalSpeed*Time.deltaTime, 0);

			if(transform.position.y < spawnPosition.y)
			{
				// Landing snaps the fighter back to spawn height, so the next DoJump, which needs
				// y not above it, is allowed.
				transform.position += new Vector3(0, spawnPosition.y - transform.position.y, 0);
				verticalSpeed = 0;
			}
		}

		// Face the enemy
		Fighter enemy = FightingInterface.Instance.GetEnemy(this);
		// A negative dot product means the enemy is behind. The half turn about y flips Rotated,
		// which AxeLeftRight reads to swap the arrow directions. Inactive fighters keep their
		// facing.
		if(Active && Vector3.Dot(transform.forward, enemy.transform.position - transform.position) < 0)
		{
			transform.Rotate(new Vector3(0, 180, 0));
			Rotated = !Rotated;
		}
	}

	void LateUpdate ()
	{
		// moving records whether Move ran in the frame just finished. After a frame without a move
		// it is false, so the next step plays the step sound again.
		moving = moved;
		moved = false;
	}

	public void MoveForward()
	{
		Move(Speed);
	}

	public void MoveBackward()
	{
		Move(-Speed);
	}

	void Move(float speed)
	{
		blocking = false;

		// The step goes along the facing, so MoveForward heads toward the enemy; at Speed 2 and
		// 1/60 s that is about 0.033 units. When CanMove refuses, nothing moves, but the block has
		// already been dropped.
		Vector3 newPosition = transform.position + transform.forward*speed*Time.deltaTime;
		if(!FightingInterface.Instance.CanMove(newPosition))
			return;

		transform.position = newPosition;

		// The step sound plays once as a step starts
		if(!moving)
			SoundPlayer.PlaySound(FightingInterface.Instance.MoveSound[FightingInterface.GetIndex(this)]);

		moving = true;
		moved = true;
	}

	public void DoJump()
	{
		blocking = false;

		if(transform.position.y > spawnPosition.y)
			return;

		verticalSpeed = JumpSpeed;
		SoundPlayer.PlaySound(FightingInterface.Instance.JumpSound);
	}

	public void DoAttack()
	{
		Hit(AttackDamage, Reach, FightingInterface.Instance.AttackSound);
	}

	public void DoSecondAttack()
	{
		Hit(SecondAttackDamage, Reach, FightingInterface.Instance.SecondAttackSound);
	}

	public void DoMagic()
	{
		Hit(MagicDamage, Mathf.Infinity, FightingInterface.Instance.MagicSound);
	}

	void Hit(int damage, float reach, string[] sound)
	{
		blocking = false;

		// The sound plays even when the blow misses.
		SoundPlayer.PlaySound(sound[FightingInterface.GetIndex(this)]);

		Fighter enemy = FightingInterface.Instance.GetEnemy(this);
		// The distance includes height, so a fighter high in a jump can be out of reach. Magic's
		// infinite reach hits at any distance.
		if(enemy.Active && (enemy.transform.position - transform.position).magnitude <= reach)
		{
			enemy.TakeDamage(damage);
			FightingInterface.Instance.AttackEffect();
		}
	}

	public void TakeDamage(int damage)
	{
		if(!Active)
			return;

		if(blocking)
		{
			SoundPlayer.PlaySound(FightingInterface.Instance.BlockSound[FightingInterface.GetIndex(this)]);
			return;
		}

		Health -= damage;
		SoundPlayer.PlaySound(FightingInterface.Instance.DamageSound[FightingInterface.GetIndex(this)]);

		// Health can go below zero: 10 health taking 15 damage leaves -5.
		if(Health <= 0)
			Active = false;
	}

	// The block holds until the next move, jump or attack
	public void DoBlock()
	{
		blocking = true;
	}

	public void Stand()
	{
		blocking = false;
	}

	public void DoDeath()
	{
		Active = false;
		transform.Rotate(new Vector3(0, 0, 90));
	}

	public void Respawn()
	{
		Health = MaxHealth;
		Active = true;
		// Rotated is reset together with the spawn rotation, so the facing flag matches the pose.
		Rotated = false;
		blocking = false;
		verticalSpeed = 0;
		transform.position = spawnPosition;
		transform.rotation = spawnRotation;
	}
}
