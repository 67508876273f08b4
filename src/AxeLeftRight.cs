using UnityEngine;

public class AxeLeftRight : MonoBehaviour {

	public Fighter f;

	// Update is called once per frame
	void Update () {

		if(UserInterface.Instance.Mode != InterfaceMode.Game || FightingInterface.Instance.roundEnd)
			return;

		float axe = Input.GetAxis("Horizontal");

		// Right is forward on screen until the fighter has turned, as the forward button
		if(axe > 0)
		{
			if(f.Rotated)
				f.MoveBackward();
			else
				f.MoveForward();
		}

		if(axe < 0)
		{
			if(!f.Rotated)
				f.MoveBackward();
			else
				f.MoveForward();
		}
	}
}
