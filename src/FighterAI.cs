/*
 * Drives a fighter by itself. While the game runs and both fighters are active, it walks toward
 * the enemy until within Reach, then picks an attack or a block every ActionDelay seconds spent in
 * reach.
 */
using UnityEngine;

public class FighterAI : MonoBehaviour {

	public float ActionDelay = 1;

	private Fighter fighter;
	private float actionTimer = 0;

	// Use this for initialization
	void Start () {
		fighter = GetComponent<Fighter>();
	}

	// Update is called once per frame
	void Update () {

		Fighter enemy = FightingInterface.Instance.GetEnemy(fighter);

		if(UserInterface.Instance.Mode != InterfaceMode.Game || FightingInterface.Instance.roundEnd || !fighter.Active || !enemy.Active)
			return;

		if((enemy.transform.position - transform.position).magnitude > fighter.Reach)
		{
			fighter.MoveForward();
			return;
		}

		actionTimer += Time.deltaTime;
		if(actionTimer < ActionDelay)
			return;

		actionTimer = 0;

		// Below 0.5 it attacks, from 0.5 to 0.8 it uses the second attack, and otherwise it
		// blocks.
		float choice = Random.value;
		if(choice < 0.5f)
			fighter.DoAttack();
		else if(choice < 0.8f)
			fighter.DoSecondAttack();
		else
			fighter.DoBlock();
	}
}
